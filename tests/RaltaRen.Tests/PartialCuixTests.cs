/*
 * Tests merging a partial package's pop menus and toolbars into the main package's workspaces,
 * unloading them again, and keeping the list of partial files on the main database. Refs flattens
 * a workspace into "group:UID" strings, pop menus first, so that whole workspaces can be compared
 * as arrays. SampleRefs and PartialRefs are the references each package contributes.
 */
using System.Collections;
using System.IO;
using System.Linq;
using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    public class PartialCuixTests
    {
        /// <summary>The workspace's pop menu and toolbar references as "group:UID".</summary>
        private static string[] Refs(Workspace ws)
        {
            // A workspace without pop menus or toolbars has a null collection, which is read here
            // as empty.
            IEnumerable pops = ws.WSPopRoot.WSPops ?? new object[0];
            IEnumerable toolbars = ws.WSToolBarRoot.WSToolbars ?? new object[0];
            return pops.Cast<WSPop>().Select(p => p.MenuGroup + ":" + p.pUID)
                .Concat(toolbars.Cast<WSToolBar>().Select(t => t.MenuGroup + ":" + t.pUID)).ToArray();
        }

        private static readonly string[] SampleRefs = { "SAMPLE:ID_POP_DRAW", "SAMPLE:ID_TB_DRAW" };
        private static readonly string[] PartialRefs = { "PARTIAL:ID_POP_PARTIAL", "PARTIAL:ID_TB_PARTIAL" };

        [Fact]
        public void PartialMergedIntoTheWorkspacesIsSavedWithTheMainFile()
        {
            DatabaseSet set = new DatabaseSet();
            Database db = Cuix.OpenSample(set);
            string partialPath = Cuix.Copy("Partial.cuix");
            Database partial = Cuix.Open(partialPath, set);

            // Passing true records the partial by its file name; the read-back below sees only the
            // file name.
            Assert.True(db.addPartialCuix(partialPath, true));
            // A null workspace name merges into every workspace.
            Assert.True(db.mergePartialCuixToWorkspaceRoot(partial, null));

            Database read = Cuix.WriteAndRead(db);
            Assert.True(read.hasPartialCuix);
            Assert.Equal(new[] { Path.GetFileName(partialPath) }, read.PartialCuixs.Cast<CuiObject>().Select(f => f.Value));
            // Sample Classic gets the partial's pop menu after its own pop menu, and the partial's
            // toolbar after its own toolbar.
            Assert.Equal(new[] { SampleRefs[0], PartialRefs[0], SampleRefs[1], PartialRefs[1] },
                Refs(read.GetWorkspace("Sample Classic")));
            Workspace drafting = read.GetWorkspace("Sample Drafting");
            // Sample Drafting had nothing of its own, so it holds only the partial's references.
            Assert.Equal(PartialRefs, Refs(drafting));
            // The merged toolbar carries the x position 300 into the workspace, and it survives
            // the write.
            Assert.Equal(300.0, drafting.WSToolBarRoot.WSToolbars.Cast<WSToolBar>().Single().xval);
        }

        [Fact]
        public void MergingAgainAddsNothingAndANamedWorkspaceTakesThePartialAlone()
        {
            DatabaseSet set = new DatabaseSet();
            Database db = Cuix.OpenSample(set);
            Database partial = Cuix.Open(Cuix.Copy("Partial.cuix"), set);

            // The workspace name matches "Sample Drafting" regardless of case. The second call
            // finds the references already there and adds none.
            db.mergePartialCuixToWorkspaceRoot(partial, "sample drafting");
            db.mergePartialCuixToWorkspaceRoot(partial, "sample drafting");

            // A named merge leaves the other workspaces alone.
            Assert.Equal(SampleRefs, Refs(db.GetWorkspace("Sample Classic")));
            Assert.Equal(PartialRefs, Refs(db.GetWorkspace("Sample Drafting")));
        }

        [Fact]
        public void HiddenToolbarsAndContextMenusStayOutOfTheWorkspaces()
        {
            DatabaseSet set = new DatabaseSet();
            Database db = Cuix.OpenSample(set);
            Database partial = Cuix.Open(Cuix.Copy("Partial.cuix"), set);
            // A hidden toolbar, and a pop menu given the alias "POP501", are both left out of
            // every workspace.
            partial.ToolbarRoot.GetToolBarByAlias("TB_PARTIAL").ToolbarVisible = "Hide";
            partial.PopMenuRoot.GetPopMenuByUID("ID_POP_PARTIAL").Aliass.Cast<Alias>().Single().NameText = "POP501";

            db.mergePartialCuixToWorkspaceRoot(partial, null);

            Assert.Equal(SampleRefs, Refs(db.GetWorkspace("Sample Classic")));
            Assert.Empty(Refs(db.GetWorkspace("Sample Drafting")));
        }

        [Fact]
        public void UnloadTakesOutOnlyThatGroupsMenusAndToolbars()
        {
            DatabaseSet set = new DatabaseSet();
            Database db = Cuix.OpenSample(set);
            Database partial = Cuix.Open(Cuix.Copy("Partial.cuix"), set);
            db.mergePartialCuixToWorkspaceRoot(partial, null);

            // The group name matches regardless of case, and only the partial's references are
            // taken out.
            Assert.True(db.unloadPartialCuixFromWorkspaceRoot("partial"));

            Assert.Equal(SampleRefs, Refs(db.GetWorkspace("Sample Classic")));
            Assert.Empty(Refs(db.GetWorkspace("Sample Drafting")));
            // An empty group name unloads nothing and returns false.
            Assert.False(db.unloadPartialCuixFromWorkspaceRoot(""));
        }

        [Fact]
        public void PartialFileIsRecordedOnceAndRemovedByItsFileName()
        {
            Database db = Cuix.OpenSample();
            string partialPath = Cuix.Copy("Partial.cuix");
            string fileName = Path.GetFileName(partialPath);
            string other = Path.Combine(Cuix.NewFolder(), "Other.cuix");

            // With false the full path is recorded, and with true only the file name.
            Assert.True(db.addPartialCuix(partialPath, false));
            // The same file name in another folder, in upper case, still returns true but adds no
            // second record.
            Assert.True(db.addPartialCuix(Path.Combine(Cuix.NewFolder(), fileName.ToUpperInvariant()), true));
            Assert.True(db.addPartialCuix(other, true));
            Assert.Equal(new[] { partialPath, "Other.cuix" }, db.PartialCuixs.Cast<CuiObject>().Select(f => f.Value));

            // Removal matches by file name regardless of case, even against the record that holds
            // the full path.
            Assert.True(db.removePartialCuix(fileName.ToLowerInvariant()));
            // The record is already gone, so removing it again by its full path returns false.
            Assert.False(db.removePartialCuix(partialPath));
            // A full path finds the record stored by file name alone, which leaves the list empty.
            Assert.True(db.removePartialCuix(other));
            Assert.False(db.hasPartialCuix);
        }
    }
}
