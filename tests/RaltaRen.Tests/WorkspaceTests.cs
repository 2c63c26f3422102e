/*
 * Tests of the workspace queries on Database: visibility of the menu bar, navigation bar and
 * ribbon by workspace name, lookups by name or config id, hasWorkSpace, and the current and
 * default workspace. Settings are changed on the workspace configs or palette entries and then
 * read back through Workspace and Database. Several tests read them again after Cuix.WriteAndRead,
 * so the settings must survive a save.
 */
using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    public class WorkspaceTests
    {
        [Fact]
        public void QueriesAnswerFromTheWorkspacesRead()
        {
            Database db = Cuix.OpenSample();

            Assert.True(db.isMenubarVisible("Sample Classic"));
            Assert.False(db.isMenubarVisible("Sample Drafting"));
            Assert.False(db.isNavigationBarVisible("Sample Classic"));
            Assert.True(db.isRibbonMenuBarVisible("Sample Classic"));
            // Name lookup ignores case: SAMPLE DRAFTING finds the Sample Drafting workspace.
            Assert.Equal("ID_WS_DRAFTING", db.GetWorkspace("SAMPLE DRAFTING").UID);
            Assert.Equal("Sample Drafting", db.GetWorkspaceConfig("ID_WSCFG_DRAFTING").WorkspaceName.AbcText);
        }

        [Fact]
        public void MenuAndNavigationBarsSetThroughTheConfigReadBackAsVisible()
        {
            Database db = Cuix.OpenSample();
            WorkspaceConfig drafting = db.GetWorkspaceConfig("ID_WSCFG_DRAFTING");

            // These are set on the config only. The queries below reach them through the workspace
            // and the database, and again after a save and read.
            drafting.MenuBar = eMenuBar.On;
            drafting.NavigationBar = eOnOffIgnore.On;
            db.GetWorkspaceConfig("ID_WSCFG_CLASSIC").MenuBar = eMenuBar.Off;

            Workspace ws = db.GetWorkspace("Sample Drafting");
            Assert.True(ws.isMenubarVisible());
            Assert.True(ws.isNavigationBarVisible());
            Assert.True(db.isMenubarVisible("Sample Drafting"));
            Assert.True(db.isNavigationBarVisible("Sample Drafting"));
            Assert.False(db.isMenubarVisible("Sample Classic"));
            Database read = Cuix.WriteAndRead(db);
            Assert.True(read.isMenubarVisible("Sample Drafting"));
            Assert.True(read.isNavigationBarVisible("Sample Drafting"));
            Assert.False(read.isMenubarVisible("Sample Classic"));
            Assert.Equal(eMenuBar.On, read.GetWorkspaceConfig("ID_WSCFG_DRAFTING").MenuBar);
        }

        [Fact]
        public void HasWorkSpaceSkipsAHiddenOneOnlyWhenAskedForVisibleOnes()
        {
            Database db = Cuix.OpenSample();
            db.GetWorkspaceConfig("ID_WSCFG_DRAFTING").Display = false;

            // Names match without regard to case. True for the second argument skips a config
            // whose Display is false.
            Assert.True(db.hasWorkSpace("sample drafting", false));
            Assert.False(db.hasWorkSpace("Sample Drafting", true));
            Assert.True(db.hasWorkSpace("Sample Classic", true));
            Assert.False(db.hasWorkSpace("Nope", false));
        }

        [Fact]
        public void RibbonIsHiddenOnlyByARibbonWindowSetToNo()
        {
            Database db = Cuix.OpenSample();
            Workspace ws = db.GetWorkspace("Sample Drafting");
            // The drafting workspace gets a fresh palette root holding just the RIBBON entry added
            // below.
            ws.WSESWRoot = new WSESWRoot(db);
            ws.WSESWRoot.init();
            WSESW ribbon = new WSESW(db);
            ribbon.init();
            ribbon.CommandName = "RIBBON";
            ws.WSESWRoot.AddSubElement(ribbon);

            // After init the entry's AttDisplay is not No, so the ribbon still shows. Only No
            // hides it, for this workspace alone, and the setting survives a save.
            Assert.True(db.isRibbonMenuBarVisible("Sample Drafting"));
            ribbon.AttDisplay = eYesNoIgnore.No;

            Assert.False(db.isRibbonMenuBarVisible("Sample Drafting"));
            Assert.True(db.isRibbonMenuBarVisible("Sample Classic"));
            Assert.False(Cuix.WriteAndRead(db).isRibbonMenuBarVisible("Sample Drafting"));
        }

        [Fact]
        public void CurrentAndDefaultWorkspaceFollowTheMarkedEntries()
        {
            Database db = Cuix.OpenSample();

            // With no config marked as its own workspace and no workspace marked default, both
            // lookups return null.
            db.GetWorkspaceConfig("ID_WSCFG_CLASSIC").myWorkspace = false;
            db.GetWorkspace("Sample Classic").DefaultWorkspace = "false";
            Assert.Null(db.GetCurrentWorkSpace());
            Assert.Null(db.DefaultWorkspaceName);

            db.GetWorkspaceConfig("ID_WSCFG_DRAFTING").myWorkspace = true;
            // DefaultWorkspace is a string read without regard to case, so TRUE marks the default
            // just as false above cleared it.
            db.GetWorkspace("Sample Drafting").DefaultWorkspace = "TRUE";
            Assert.Equal("ID_WS_DRAFTING", db.GetCurrentWorkSpace().UID);
            Assert.Equal("Sample Drafting", db.DefaultWorkspaceName);
        }
    }
}
