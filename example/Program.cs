/*
 * Reads the CUIX file named by the first argument and prints its menu group, workspaces, toolbars
 * and pop menus. It then runs each toolbar-root context command that can execute, prints the
 * toolbars again and writes the database to the second argument. The database is created around a
 * one-database set that refers back to it, so the set's field is filled before anything reads
 * through it. The exit code is 2 for wrong arguments and 1 when reading or writing fails.
 */
using System;
using System.Collections.Generic;
using RaltaRen;

namespace RaltaRen.Example
{
    /// <summary>
    /// The set of loaded databases that the CUI editor hands to the library: here only the one opened.
    /// </summary>
    internal class SingleDatabaseSet : IDatabaseSet
    {
        /// <summary>
        /// Every member except Count dereferences this field, so it must be set before any of them
        /// is used.
        /// </summary>
        public Database mDatabase;

        public int Count { get { return 1; } }
        public Database FirstDatabase { get { return mDatabase; } }
        public string FirstDatabaseName { get { return mDatabase.MenuGroupName; } }
        public Database LastDatabase { get { return mDatabase; } }
        /// <summary>
        /// Only an exact, case-sensitive match with the menu group name finds the database; any
        /// other name gives null.
        /// </summary>
        public Database getDatabaseByName(string name) { return name == mDatabase.MenuGroupName ? mDatabase : null; }
        public List<string> getMenuGroupNames() { return new List<string> { mDatabase.MenuGroupName }; }
    }

    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: Example <input.cuix> <output.cuix>");
                return 2;
            }

            // the resource strings, from the en-US folder beside the program
            new DbResourceUtil("en-US");

            SingleDatabaseSet set = new SingleDatabaseSet();
            Database db = new Database(set, true);
            set.mDatabase = db;
            FilerStatus status = db.read(args[0]);
            if (status != FilerStatus.kOk)
            {
                Console.Error.WriteLine("cannot open " + args[0] + ": " + status);
                return 1;
            }

            Console.WriteLine("Menu group: " + db.MenuGroupName);
            Workspace current = db.GetCurrentWorkSpace();
            // The current workspace is matched by reference and the default one by name, so one
            // workspace can carry both marks.
            foreach (Workspace ws in db.Workspaces)
            {
                string name = ws.WorkspaceName.AbcText;
                Console.WriteLine("Workspace: " + name + (ws == current ? " (current)" : "")
                    + (name == db.DefaultWorkspaceName ? " (default)" : ""));
            }
            PrintToolbars(db);
            foreach (PopMenu popMenu in db.PopMenuRoot.PopMenus)
            {
                Console.WriteLine("Pop menu: " + popMenu.PopMenuName.AbcText);
            }

            // the editor's context menu on the toolbar root: "New Toolbar"
            List<CuiObjectMenuCommand> cmds = new List<CuiObjectMenuCommand>();
            // The list is filled by the call; commands whose CanExecute is false for the toolbar
            // root are skipped.
            db.ToolbarRoot.getMenuCommands(cmds);
            foreach (CuiObjectMenuCommand cmd in cmds)
            {
                if (cmd.CanExecute(db.ToolbarRoot))
                {
                    Console.WriteLine(cmd.Header + ": " + cmd.Execute(db.ToolbarRoot));
                }
            }
            // Printed again so that any toolbar added by the commands shows up beside the first
            // listing.
            PrintToolbars(db);

            status = db.write(args[1]);
            Console.WriteLine("Saved " + args[1] + ": " + status);
            return status == FilerStatus.kOk ? 0 : 1;
        }

        private static void PrintToolbars(Database db)
        {
            foreach (Toolbar toolbar in db.ToolbarRoot.Toolbars)
            {
                Console.WriteLine("Toolbar: " + toolbar.ToolbarName.AbcText);
            }
        }
    }
}
