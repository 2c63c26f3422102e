using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RaltaRen;
using Xunit;

// The dialogs and the database's temp folders are not made for several callers at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RaltaRen.Tests
{
    /// <summary>
    /// The caller's set of loaded databases, as the CUI editor hands it to each Database.
    /// </summary>
    internal class DatabaseSet : IDatabaseSet
    {
        /// <summary>
        /// FirstDatabase and LastDatabase go by position in this list.
        /// </summary>
        public List<Database> Databases = new List<Database>();
        public int Count { get { return Databases.Count; } }
        public Database FirstDatabase { get { return Databases.Count > 0 ? Databases[0] : null; } }
        public string FirstDatabaseName { get { return FirstDatabase == null ? null : FirstDatabase.MenuGroupName; } }
        public Database LastDatabase { get { return Databases.Count > 0 ? Databases[Databases.Count - 1] : null; } }
        /// <summary>
        /// Exact name match; the first of several equal names wins, and no match gives null.
        /// </summary>
        public Database getDatabaseByName(string name) { return Databases.Find(db => db.MenuGroupName == name); }
        public List<string> getMenuGroupNames() { return Databases.ConvertAll(db => db.MenuGroupName); }
    }

    internal static class Cuix
    {
        static Cuix()
        {
            // Made once for the whole class, before any database is opened; the instance is not
            // kept.
            new DbResourceUtil("en-US");
        }

        /// <summary>A new folder of its own for one test.</summary>
        public static string NewFolder()
        {
            // A fresh Guid per call keeps the files of different tests apart.
            string folder = Path.Combine(Path.GetTempPath(), "RaltaRenTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>A copy of a data file under a name of its own: the database names its temp folder after the file.</summary>
        public static string Copy(string dataName)
        {
            // Eight hex characters of a Guid make the name unique, for example
            // Sample_1a2b3c4d.cuix.
            string path = Path.Combine(NewFolder(), Path.GetFileNameWithoutExtension(dataName) + "_"
                + Guid.NewGuid().ToString("N").Substring(0, 8) + Path.GetExtension(dataName));
            // Data files are read from a "data" folder under the test output directory.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", dataName), path);
            return path;
        }

        /// <summary>Opens a .cuix as the editor does: a database of the caller's set, read from the file.</summary>
        public static Database Open(string path, DatabaseSet set = null)
        {
            set = set ?? new DatabaseSet();
            Database db = new Database(set, true);
            // The database joins the set before read, so a failed read throws but leaves it in the
            // set.
            set.Databases.Add(db);
            if (db.read(path) != FilerStatus.kOk)
                throw new InvalidOperationException("read failed: " + path);
            return db;
        }

        public static Database OpenSample(DatabaseSet set = null)
        {
            return Open(Copy("Sample.cuix"), set);
        }

        /// <summary>Saves db to a new file and opens that file, as the editor does on save and reopen.</summary>
        public static Database WriteAndRead(Database db)
        {
            string path = Path.Combine(NewFolder(), "Saved.cuix");
            Assert.Equal(FilerStatus.kOk, db.write(path));
            return Open(path);
        }

        /// <summary>Runs act, closing each message box it shows; gives their texts (read from Mono's message box form).</summary>
        public static List<string> AnswerMessageBoxes(Action act)
        {
            List<string> texts = new List<string>();
            // A WinForms timer ticks through the message loop, which keeps running while a modal
            // box is shown. It polls every 20 ms.
            Timer timer = new Timer { Interval = 20 };
            timer.Tick += (sender, e) =>
            {
                // ToList takes a snapshot, because Close changes OpenForms during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    // The text is read by reflection from a private field of that form type.
                    texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            try
            {
                act();
            }
            finally
            {
                // In finally, so the timer stops even when act throws.
                timer.Dispose();
            }
            return texts;
        }

        /// <summary>The one button of the sample's "Draw" toolbar, which runs "Line".</summary>
        public static ToolbarButton LineButton(Database db)
        {
            return db.ToolbarRoot.GetToolBarByAlias("TB_DRAW").ToolbarItems.Cast<ToolbarButton>().Single();
        }
    }
}
