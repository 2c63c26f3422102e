/*
 * Tests of copying. Database.clone gives an independent database in the same set. Toolbar.clone
 * into another database keeps every UID and brings no macro along. wclone gives new UIDs and makes
 * sure the button's macro exists in the target: it reuses an equal macro, or copies the macro into
 * a "User" group, under a new ID if the old one names another command.
 */
using System.Linq;
using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    public class CloneTests
    {
        /// <summary>
        /// Single fails unless the toolbar holds exactly one item; the sample's Draw toolbar has
        /// just the Line button.
        /// </summary>
        private static ToolbarButton Button(Toolbar toolbar)
        {
            return toolbar.ToolbarItems.Cast<ToolbarButton>().Single();
        }

        private static Toolbar DrawToolbar(Database db)
        {
            return db.ToolbarRoot.GetToolBarByAlias("TB_DRAW");
        }

        [Fact]
        public void ClonedDatabaseIsAnIndependentCopyThatSavesItsOwnChanges()
        {
            DatabaseSet set = new DatabaseSet();
            Database db = Cuix.OpenSample(set);

            // The copy is made in the same set that was passed to OpenSample.
            Database copy = db.clone(set);
            Toolbar copied = DrawToolbar(copy);
            // Renaming the copy's toolbar must leave the original's "Draw" unchanged.
            copied.ToolbarName.AbcText = "Changed";

            Assert.Equal("Draw", DrawToolbar(db).ToolbarName.AbcText);
            Assert.Same(copy.ToolbarRoot, copy["toolbarroot"]);
            // The copied button's macro reference resolves to the copy's own ID_MM_LINE, not the
            // original's.
            Assert.Same(copy.GetMenuMarco("ID_MM_LINE"), Button(copied).MenuItem.MacroRef.getMenuMacro());
            // After a save and reopen, the copy still has the new name, the "^C^C_line" macro and
            // the "Sample Classic" current workspace.
            Database read = Cuix.WriteAndRead(copy);
            Assert.Equal("Changed", DrawToolbar(read).ToolbarName.AbcText);
            Assert.Equal("^C^C_line", Button(DrawToolbar(read)).MenuItem.MacroRef.getMenuMacro().PropMacro);
            Assert.Equal("Sample Classic", read.GetCurrentWorkSpace().WorkspaceName.AbcText);
        }

        [Fact]
        public void WcloneIntoAnotherDatabaseGivesNewIdsAndBringsTheMacroAlongWhereCloneKeepsBoth()
        {
            Database db = Cuix.OpenSample();
            Database target = Cuix.Open(Cuix.Copy("Partial.cuix"));
            Toolbar toolbar = DrawToolbar(db);

            Toolbar cloned = (Toolbar)toolbar.clone(target);

            // clone keeps the toolbar, name and button UIDs exactly as they are.
            Assert.Equal(new[] { "ID_TB_DRAW", "XLS_TB_DRAW", "ID_TBBTN_LINE" },
                new[] { cloned.UID, cloned.ToolbarName.UID, Button(cloned).UID });
            // Partial.cuix has no ID_MM_LINE, and clone does not add it.
            Assert.Null(target.GetMenuMarco("ID_MM_LINE"));

            // Two wclones into the same target must differ from the source and from each other in
            // every checked UID, while keeping the name text.
            Toolbar first = (Toolbar)toolbar.wclone(target);
            Toolbar second = (Toolbar)toolbar.wclone(target);

            Assert.Equal("Draw", first.ToolbarName.AbcText);
            Assert.DoesNotContain(first.UID, new[] { toolbar.UID, second.UID });
            Assert.NotEqual(toolbar.ToolbarName.UID, first.ToolbarName.UID);
            Assert.NotEqual(Button(toolbar).UID, Button(first).UID);
            // The target lacked ID_MM_LINE, so the ID is kept and the macro becomes the only one
            // in a new "User" group.
            Assert.Equal("ID_MM_LINE", Button(first).MenuItem.MacroRef.MenuMacroID);
            MenuMacro carried = target.GetMacroGroup("User").MenuMacros.Cast<MenuMacro>().Single();
            Assert.Same(carried, target.GetMenuMarco("ID_MM_LINE"));
            Assert.Equal("^C^C_line", carried.PropMacro);
        }

        [Fact]
        public void WcloneReusesAnEqualMacroAndRenamesOneWhoseIdIsTakenByAnotherCommand()
        {
            Database db = Cuix.OpenSample();
            Database same = Cuix.OpenSample();
            Database clashing = Cuix.OpenSample();
            // Here ID_MM_LINE exists in the target but runs a different command.
            clashing.GetMenuMarco("ID_MM_LINE").Macro.Command.NameText = "^C^C_pline";

            Toolbar intoSame = (Toolbar)DrawToolbar(db).wclone(same);
            Toolbar intoClashing = (Toolbar)DrawToolbar(db).wclone(clashing);

            // With an equal macro in the target, the reference keeps its ID and no "User" group is
            // made.
            Assert.Equal("ID_MM_LINE", Button(intoSame).MenuItem.MacroRef.MenuMacroID);
            Assert.Null(same.GetMacroGroup("User"));
            // With a clashing macro, the button points to a new ID that holds "^C^C_line", and the
            // target's own ID_MM_LINE keeps "^C^C_pline".
            string macroId = Button(intoClashing).MenuItem.MacroRef.MenuMacroID;
            Assert.NotEqual("ID_MM_LINE", macroId);
            Assert.Equal("^C^C_line", clashing.GetMenuMarco(macroId).PropMacro);
            Assert.Equal("^C^C_pline", clashing.GetMenuMarco("ID_MM_LINE").PropMacro);
        }
    }
}
