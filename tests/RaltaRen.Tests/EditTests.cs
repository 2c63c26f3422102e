/*
 * Exercises the editor's edit operations on the sample menu file: pasting, dropping and removing
 * objects with insertCuiObject and removeCuiObject, generating new and paste names, and renaming
 * the group, a workspace and its objects. Most tests open a fresh copy of the sample through Cuix,
 * act on a root or container, and then often round-trip the database with Cuix.WriteAndRead, so
 * the assertions check what a reload sees. Tree-based tests build and show the editor tree through
 * TreeTests before renaming. Commands that add flyouts, submenus or toolbars go through
 * MenuCommandTests.Run. The static constructor makes a DbResourceUtil for "en-US" once, before any
 * test in the class runs.
 */
using System;
using System.Linq;
using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    public class EditTests
    {
        static EditTests()
        {
            // As the editor does before it makes any object: the naming rules below open no file that would.
            new DbResourceUtil("en-US");
        }

        /// <summary>
        /// Builds a container of bare toolbars whose only set property is PropName, so genNewName
        /// and genPasteName can be checked against an exact set of existing names; a null entry
        /// gives a nameless toolbar, which the genNewName test shows is ignored.
        /// </summary>
        private static CuiObjectContainer Named(params string[] names)
        {
            CuiObjectContainer container = new CuiObjectContainer();
            foreach (string name in names)
            {
                Toolbar toolbar = new Toolbar(null);
                toolbar.PropName = name;
                container.add(toolbar);
            }
            return container;
        }

        /// <summary>The "Sample Classic" node of the editor's tree, which the editor has shown before the user renames a node in it.</summary>
        private static WorkspaceConfig ShownClassicWorkspace(Database db)
        {
            CUIRootNode tree = TreeTests.BuildTree(db);
            TreeTests.Show(tree);
            // Child looks nodes up by title, so this depends on the sample having a "Workspace"
            // node with a "Sample Classic" child, and the cast depends on that child being the
            // WorkspaceConfig itself.
            return (WorkspaceConfig)TreeTests.Child(TreeTests.Child(tree, "Workspace"), "Sample Classic");
        }

        [Fact]
        public void PastedToolbarGoesAfterItsSourceUnderACopyNameWithNewIdsAndIntoTheWorkspaces()
        {
            Database db = Cuix.OpenSample();
            // The version set here is what the later stamp check reads back: the pasted button's
            // ModifiedRev.MajorVersion is 20.
            db.MainVersion = new Version(20, 3);
            ToolbarRoot root = db.ToolbarRoot;
            Toolbar draw = root.GetToolBarByAlias("TB_DRAW");

            // A whole toolbar may be pasted into the toolbar root, but its first button may not.
            Assert.True(root.canInsertCuiObject(draw, true));
            Assert.False(root.canInsertCuiObject(draw[0], true));
            // Both pastes target Draw, and each copy lands directly after it. The first paste
            // takes "Copy of Draw"; the second finds that name taken and gets "Copy of Draw1". The
            // second copy also sits ahead of the first, giving the order checked below.
            Assert.True(root.insertCuiObject(draw, draw, true, false, CuiMenuCmdOp.kPasteOp));
            Assert.True(root.insertCuiObject(draw, draw, true, false, CuiMenuCmdOp.kPasteOp));

            Toolbar[] toolbars = root.Toolbars.Cast<Toolbar>().ToArray();
            Assert.Equal(new[] { "Draw", "Copy of Draw1", "Copy of Draw" }, toolbars.Select(t => t.PropName));
            Assert.Equal(3, toolbars.Select(t => t.UID).Distinct().Count());
            // The copy is found by the alias "Copy of Draw", so the paste name also becomes the
            // copy's alias.
            Assert.Same(toolbars[2], root.GetToolBarByAlias("Copy of Draw"));
            Assert.Equal("Line", toolbars[2][0].PropName);
            // The button inside the copy keeps its name but not its UID, so the copy is deep and
            // not shared.
            Assert.NotEqual("ID_TBBTN_LINE", toolbars[2][0].UID);
            // The copy and its buttons are stamped as changed, the source is not.
            Assert.Equal(1, toolbars[2].ModifiedRev.UserVersion);
            Assert.Equal(20, toolbars[2][0].ModifiedRev.MajorVersion);
            Assert.Null(draw.ModifiedRev);
            Assert.Null(draw[0].ModifiedRev);
            // Every workspace lists the copy under the group SAMPLE, including Sample Drafting,
            // which does not list the source. A pasted toolbar is therefore added to all
            // workspaces, whether or not its source was listed.
            Assert.All(db.Workspaces.Cast<Workspace>(),
                ws => Assert.NotNull(ws.WSToolBarRoot.getWSToolBarByPUID("SAMPLE", toolbars[2].UID)));
            Assert.Null(db.GetWorkspace("Sample Drafting").WSToolBarRoot.getWSToolBarByPUID("SAMPLE", "ID_TB_DRAW"));
        }

        [Fact]
        public void PastedMenuGetsACopyNameAFreeAliasAndAPlaceInTheWorkspaces()
        {
            Database db = Cuix.OpenSample();
            PopMenuRoot root = db.PopMenuRoot;
            PopMenu draw = root.GetPopMenuByUID("ID_POP_DRAW");
            // The shortcut-menu root wraps the same PopMenuRoot, so its pastes appear in
            // root.PopMenus alongside the ordinary menus.
            AcceleratorMenuRoot shortcutMenus = new AcceleratorMenuRoot(db, root);

            Assert.True(root.insertCuiObject(draw, draw, true, false, CuiMenuCmdOp.kPasteOp));
            Assert.True(shortcutMenus.insertCuiObject(null, draw, true, false, CuiMenuCmdOp.kPasteOp));
            // The same source that was just pasted is refused when it is passed with kNewOp to the
            // shortcut root.
            Assert.False(shortcutMenus.insertCuiObject(null, draw, true, false, CuiMenuCmdOp.kNewOp));

            PopMenu[] menus = root.PopMenus.Cast<PopMenu>().ToArray();
            Assert.Equal(new[] { "Draw", "Copy of Draw", "Copy of Draw1" }, menus.Select(m => m.PropName));
            // Ordinary menus get the next POP number, so the copy is POP2. The menu pasted through
            // the shortcut root gets POP500.
            Assert.Equal(new[] { "POP1", "POP2", "POP500" }, menus.Select(m => m.PropAliasName));
            // The copy carries the source's single sub-element.
            Assert.Equal(1, menus[1].SubNodeCount);
            WSPopRoot draftingMenus = db.GetWorkspace("Sample Drafting").WSPopRoot;
            Assert.NotNull(draftingMenus.getWSPopByPUID("SAMPLE", menus[1].UID));
            // Only the ordinary menu copy is listed in the workspace; the shortcut-menu copy is
            // not.
            Assert.Null(draftingMenus.getWSPopByPUID("SAMPLE", menus[2].UID));
        }

        [Fact]
        public void ToolbarAndMenuPastedOrDroppedFromAnotherFileAreListedInTheWorkspacesUnderThisFilesGroup()
        {
            // Both files are opened into one DatabaseSet, since the paste and drop below take
            // objects from the partial file into the sample.
            DatabaseSet set = new DatabaseSet();
            Database db = Cuix.OpenSample(set);
            Database partial = Cuix.Open(Cuix.Copy("Partial.cuix"), set);

            Assert.True(db.ToolbarRoot.insertCuiObject(null, partial.ToolbarRoot.GetToolBarByAlias("TB_PARTIAL"), true, true,
                CuiMenuCmdOp.kCrossDBPasteOp));
            Assert.True(db.PopMenuRoot.insertCuiObject(null, partial.PopMenuRoot.GetPopMenuByUID("ID_POP_PARTIAL"), true, true,
                CuiMenuCmdOp.kCrossDBDropOp));

            Database saved = Cuix.WriteAndRead(db);
            // With a null target, the inserted objects end up last in their lists, which is how
            // their UIDs are picked out after the reload.
            string toolbarUid = saved.ToolbarRoot.Toolbars.Cast<Toolbar>().Last().UID;
            string menuUid = saved.PopMenuRoot.PopMenus.Cast<PopMenu>().Last().UID;
            // The workspaces list both objects under SAMPLE, the receiving file's group, not under
            // the group of the file they came from.
            Assert.All(saved.Workspaces.Cast<Workspace>(), ws =>
            {
                Assert.NotNull(ws.WSToolBarRoot.getWSToolBarByPUID("SAMPLE", toolbarUid));
                Assert.NotNull(ws.WSPopRoot.getWSPopByPUID("SAMPLE", menuUid));
            });
        }

        [Fact]
        public void PastedWorkspaceIsANumberedCopyThatIsNeitherCurrentNorDefault()
        {
            Database db = Cuix.OpenSample();
            WorkspaceRoot root = db.WorkspaceRoot;
            WorkspaceConfig classic = root.WorkspaceConfigRoot.WorkspaceConfigs.Cast<WorkspaceConfig>().First();

            Assert.True(root.insertCuiObject(classic, classic, true, false, CuiMenuCmdOp.kPasteOp));

            Database saved = Cuix.WriteAndRead(db);
            // The pasted workspace sits right after its source. Unlike the first pasted toolbar,
            // its name carries the suffix 1 on the first paste.
            Assert.Equal(new[] { "Sample Classic", "Copy of Sample Classic1", "Sample Drafting" },
                saved.WorkspaceConfigs.Cast<WorkspaceConfig>().Select(c => c.PropName));
            Workspace copy = saved.GetWorkspace("Copy of Sample Classic1");
            // The copy keeps the source's toolbar list. It is stored as not default, and the
            // current and default workspace stay Sample Classic.
            Assert.NotNull(copy.WSToolBarRoot.getWSToolBarByPUID("SAMPLE", "ID_TB_DRAW"));
            Assert.Equal("false", copy.DefaultWorkspace);
            Assert.Equal("Sample Classic", saved.GetCurrentWorkSpace().WorkspaceName.AbcText);
            Assert.Equal("Sample Classic", saved.DefaultWorkspaceName);
        }

        [Fact]
        public void DroppedCommandBecomesAnItemAndADraggedItemMovesWithinItsContainer()
        {
            Database db = Cuix.OpenSample();
            Toolbar toolbar = db.ToolbarRoot.GetToolBarByAlias("TB_DRAW");
            PopMenu menu = db.PopMenuRoot.GetPopMenuByUID("ID_POP_DRAW");
            CuiObject line = toolbar[0];
            MenuMacro circleMacro = db.GetMenuMarco("ID_MM_CIRCLE");

            Assert.True(toolbar.canInsertCuiObject(circleMacro, false));
            // A command macro may be dropped on a toolbar, but a toolbar may not be dropped into a
            // menu.
            Assert.False(menu.canInsertCuiObject(toolbar, false));
            Assert.True(toolbar.insertCuiObject(line, circleMacro, false, true, CuiMenuCmdOp.kDropOp));
            Assert.True(menu.insertCuiObject(null, db.GetMenuMarco("ID_MM_LINE"), false, true, CuiMenuCmdOp.kDropOp));
            // Dropping an item back into its own toolbar moves it rather than copying it: line is
            // still the same object and now sits at index 0.
            Assert.True(toolbar.insertCuiObject(toolbar[0], line, false, true, CuiMenuCmdOp.kDropOp));

            Assert.Same(line, toolbar[0]);
            Database saved = Cuix.WriteAndRead(db);
            // After the reload, buttons are identified by the macro ID they reference. The menu's
            // dropped item, appended after Circle because the target was null, references
            // ID_MM_LINE.
            Assert.Equal(new[] { "ID_MM_LINE", "ID_MM_CIRCLE" }, saved.ToolbarRoot.GetToolBarByAlias("TB_DRAW").ToolbarItems
                .Cast<ToolbarButton>().Select(b => b.MenuItem.MacroRef.MenuMacroID));
            PopMenuItem[] items = saved.PopMenuRoot.GetPopMenuByUID("ID_POP_DRAW").PopMenuSubElements.Cast<PopMenuItem>().ToArray();
            Assert.Equal(new[] { "Circle", "Line" }, items.Select(i => i.PropName));
            Assert.Equal("ID_MM_LINE", items[1].MenuItem.MacroRef.MenuMacroID);

            // What is dropped on a flyout goes into the toolbar it opens, as a copy of an item of another toolbar.
            Assert.True(MenuCommandTests.Run(toolbar, "ID_MENU0019", db.ToolbarRoot));
            ToolbarFlyout flyout = toolbar.ToolbarItems.OfType<ToolbarFlyout>().Single();
            // The drop targets the flyout, yet the item goes into the toolbar named by the
            // flyout's pTargetAlias. That toolbar holds a new object, and line stays in Draw.
            Assert.True(flyout.insertCuiObject(null, line, false, true, CuiMenuCmdOp.kDropOp));
            Assert.NotSame(line, db.ToolbarRoot.GetToolBarByAlias(flyout.pTargetAlias).ToolbarItems.Cast<CuiObject>().Single());
            Assert.Same(line, toolbar[0]);
        }

        [Fact]
        public void RemovingAnObjectTakesWhatDependsOnItAlong()
        {
            Database db = Cuix.OpenSample();
            ToolbarRoot toolbars = db.ToolbarRoot;
            PopMenuRoot menus = db.PopMenuRoot;
            Toolbar draw = toolbars.GetToolBarByAlias("TB_DRAW");
            PopMenu drawMenu = menus.GetPopMenuByUID("ID_POP_DRAW");
            // These add a flyout to Draw, with its own new toolbar, and a submenu to the Draw
            // menu.
            Assert.True(MenuCommandTests.Run(draw, "ID_MENU0019", toolbars));
            Assert.True(MenuCommandTests.Run(drawMenu, "ID_MENU0021", drawMenu));

            // draw[1] is the flyout appended after Line. Removing it also removes the toolbar it
            // opened, which leaves a single toolbar; removing the last sub-element of the menu
            // likewise removes its submenu.
            Assert.True(draw.removeCuiObject(draw[1]));
            Assert.True(drawMenu.removeCuiObject(drawMenu.PopMenuSubElements.Cast<CuiObject>().Last()));
            Assert.Single(toolbars.Toolbars.Cast<CuiObject>());
            Assert.Single(menus.PopMenus.Cast<CuiObject>());

            Assert.True(toolbars.removeCuiObject(draw));
            Assert.True(menus.removeCuiObject(drawMenu));
            // This removes the last workspace config, Sample Drafting. Removing Draw a second time
            // fails because it is already gone.
            Assert.True(db.WorkspaceRoot.removeCuiObject(db.WorkspaceConfigs.Cast<WorkspaceConfig>().Last()));
            Assert.False(toolbars.removeCuiObject(draw));

            Workspace classic = db.Workspaces.Cast<Workspace>().Single();
            Assert.Equal("Sample Classic", classic.WorkspaceName.AbcText);
            // The remaining workspace lists no toolbars or menus, so removing a toolbar or menu
            // also drops its workspace entries.
            Assert.Equal(0, classic.WSToolBarRoot.SubNodeCount);
            Assert.Equal(0, classic.WSPopRoot.SubNodeCount);
        }

        [Fact]
        public void NewNameTakesTheFirstNumberNotInUseWithoutRegardToCase()
        {
            // Numbers start at 1 and the first free one wins. With "Toolbar3" and "TOOLBAR1"
            // taken, 1 clashes regardless of case and 2 is free, giving Toolbar2. With toolbar1 to
            // toolbar3 taken, the result is Toolbar4. A null container gives Toolbar1, and an
            // empty base name gives null.
            Assert.Equal("Toolbar1", CuiObject.genNewName(null, "Toolbar"));
            Assert.Equal("Toolbar1", CuiObject.genNewName(Named("Draw", null), "Toolbar"));
            Assert.Equal("Toolbar2", CuiObject.genNewName(Named("Toolbar3", "TOOLBAR1"), "Toolbar"));
            Assert.Equal("Toolbar4", CuiObject.genNewName(Named("toolbar3", "Toolbar2", "Toolbar1"), "Toolbar"));
            Assert.Null(CuiObject.genNewName(Named("Draw"), ""));
        }

        [Fact]
        public void PasteNameIsACopyOfTheSourceNumberedFromTheGivenIndexWhenTaken()
        {
            // The name without a number is used when it is free. Otherwise numbering starts at 1:
            // "Copy of Draw1" is free beside "Copy of Draw2", while 1 and 2 both taken lead to
            // "Copy of Draw3". A null source name gives null.
            Assert.Equal("Copy of Draw", CuiObject.genPasteName(Named("Draw"), "Draw"));
            Assert.Equal("Copy of Draw1", CuiObject.genPasteName(Named("Draw", "COPY OF DRAW"), "Draw"));
            Assert.Equal("Copy of Draw1", CuiObject.genPasteName(Named("Copy of Draw", "Copy of Draw2"), "Draw"));
            Assert.Equal("Copy of Draw3", CuiObject.genPasteName(Named("Copy of Draw2", "Copy of Draw1", "Copy of Draw"), "Draw"));
            Assert.Null(CuiObject.genPasteName(Named("Draw"), null));
        }

        [Fact]
        public void NewToolbarNameSkipsANameTakenAsAnAlias()
        {
            Database db = Cuix.OpenSample();
            ToolbarRoot root = db.ToolbarRoot;
            // The alias list now also holds "toolbar1", which differs only in case from the first
            // new name.
            root.GetToolBarByAlias("TB_DRAW").PropAliasName = "TB_DRAW, toolbar1";

            Assert.True(MenuCommandTests.Run(root, "ID_MENU0017", root));

            // The new toolbar skips Toolbar1 because it clashes with that alias, and becomes
            // Toolbar2.
            Assert.Equal("Toolbar2", root.Toolbars.Cast<Toolbar>().Last().PropName);
        }

        [Fact]
        public void RenamingTheMenuGroupRenamesItsReferencesInTheWorkspaces()
        {
            Database db = Cuix.OpenSample();

            // A fresh root node over db is enough: setting its PropName renames the menu group,
            // and the workspaces' references now use the new group name.
            new CUIRootNode(db).PropName = "RENAMED";

            Database saved = Cuix.WriteAndRead(db);
            Assert.Equal("RENAMED", saved.MenuGroupName);
            Workspace classic = saved.GetWorkspace("Sample Classic");
            Assert.NotNull(classic.WSToolBarRoot.getWSToolBarByPUID("RENAMED", "ID_TB_DRAW"));
            Assert.NotNull(classic.WSPopRoot.getWSPopByPUID("RENAMED", "ID_POP_DRAW"));
        }

        [Fact]
        public void AnEmptyWorkspaceNameIsRefusedAndRenamesNeitherTheConfigNorItsWorkspace()
        {
            Database db = Cuix.OpenSample();
            WorkspaceConfig classic = ShownClassicWorkspace(db);

            // Exactly one message box is shown for the empty name, and the config and the saved
            // default workspace name keep "Sample Classic".
            Assert.Single(Cuix.AnswerMessageBoxes(() => classic.PropName = ""));

            Assert.Equal("Sample Classic", classic.PropName);
            Assert.Equal("Sample Classic", Cuix.WriteAndRead(db).DefaultWorkspaceName);
        }

        [Fact]
        public void RenamedObjectsKeepTheirPlaceAndShowTheirNewNameInTheWorkspace()
        {
            Database db = Cuix.OpenSample();
            WorkspaceConfig classic = ShownClassicWorkspace(db);

            db.ToolbarRoot.GetToolBarByAlias("TB_DRAW").PropName = "Drawing";
            db.PopMenuRoot.GetPopMenuByUID("ID_POP_DRAW").PropName = "Drafting";
            // The toolbar, the menu and the shown workspace are renamed before saving. The renamed
            // config stays both current and default after the reload.
            classic.PropName = "Classic";

            Database saved = Cuix.WriteAndRead(db);
            Assert.Equal("Classic", saved.GetCurrentWorkSpace().WorkspaceName.AbcText);
            Assert.Equal("Classic", saved.DefaultWorkspaceName);
            // The tree is rebuilt from the reloaded file. The workspace's Toolbar and Menu nodes
            // show the new names, and the toolbar is still found by its old alias TB_DRAW, so
            // renaming leaves the alias alone.
            ICuiTreeNode workspace = TreeTests.Child(TreeTests.Child(TreeTests.BuildTree(saved), "Workspace"), "Classic");
            Assert.Equal(new[] { "Drawing" }, TreeTests.Titles(TreeTests.Child(workspace, "Toolbar")));
            Assert.Equal(new[] { "Drafting" }, TreeTests.Titles(TreeTests.Child(workspace, "Menu")));
            Assert.Same(saved.ToolbarRoot.Toolbars.Cast<Toolbar>().Single(), saved.ToolbarRoot.GetToolBarByAlias("TB_DRAW"));
        }
    }
}
