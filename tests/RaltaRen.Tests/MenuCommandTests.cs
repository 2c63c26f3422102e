/*
 * Drives the editor's context-menu commands by their headers and checks what each command adds,
 * changes or removes, mostly after saving and reloading through Cuix.WriteAndRead. Run collects
 * the commands an object offers, picks the one whose header matches the resource text of the given
 * ID, asserts that it can execute, and returns the result of Execute. EditTests uses Run as well.
 * The parameter is the container the command should act on; the last test shows that a mismatched
 * one makes Execute return false and change nothing. Names flattens a container to its PropName
 * values for comparisons that depend on order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    public class MenuCommandTests
    {
        /// <summary>Runs the command of the given header from obj's context menu, as the editor does.</summary>
        internal static bool Run(CuiObject obj, string headerId, object parameter)
        {
            List<CuiObjectMenuCommand> cmds = new List<CuiObjectMenuCommand>();
            obj.getMenuCommands(cmds);
            // Single throws when no command, or more than one, has that header, so each ID used in
            // these tests must name exactly one command on that object.
            CuiObjectMenuCommand cmd = cmds.Single(c => c.Header == DbResourceUtil.GetString(headerId));
            // CanExecute is asserted even in the wrong-container test, where Execute then returns
            // false. A mismatched parameter therefore passes this check and is only refused by
            // Execute.
            Assert.True(cmd.CanExecute(parameter));
            return cmd.Execute(parameter);
        }

        private static string[] Names(IEnumerable objects)
        {
            return objects.Cast<CuiObject>().Select(o => o.PropName).ToArray();
        }

        [Fact]
        public void NewToolbarTakesItsNameAndAliasFromTheResourceText()
        {
            Database db = Cuix.OpenSample();
            ToolbarRoot root = db.ToolbarRoot;

            Assert.True(Run(root, "ID_MENU0017", root));
            Assert.True(Run(root, "ID_MENU0017", root));

            // Skip(1) passes over the sample's own Draw toolbar. Each run adds one toolbar after
            // it, numbered 1 and then 2.
            Toolbar[] added = root.Toolbars.Cast<Toolbar>().Skip(1).ToArray();
            Assert.Equal(new[] { "Toolbar1", "Toolbar2" }, added.Select(t => t.ToolbarName.AbcText));
            // The alias of the second new toolbar equals its name, Toolbar2.
            Assert.Equal("Toolbar2", CuiAttributeHelper.GetAlias(added[1].Aliass as CuiObjectContainer));
        }

        [Fact]
        public void InsertSeparatorGoesAfterTheItemOrAtTheEndAndIsSaved()
        {
            Database db = Cuix.OpenSample();
            Toolbar toolbar = db.ToolbarRoot.GetToolBarByAlias("TB_DRAW");
            PopMenu menu = db.PopMenuRoot.GetPopMenuByUID("ID_POP_DRAW");
            CuiObject circle = menu.PopMenuSubElements.Cast<CuiObject>().Single();
            // The Draw menu becomes Circle followed by Line, so the separator inserted after
            // Circle below lands between them.
            Assert.True(menu.insertCuiObject(null, db.GetMenuMarco("ID_MM_LINE"), false, true, CuiMenuCmdOp.kDropOp));

            // Run on the toolbar itself, the separator goes to the end; run on the item circle, it
            // goes right after that item.
            Assert.True(Run(toolbar, "ID_MENU0001", db.ToolbarRoot));
            Assert.True(Run(circle, "ID_MENU0001", menu));

            CUIRootNode tree = TreeTests.BuildTree(db);
            Assert.Equal(new[] { "Line", "- -" }, TreeTests.Titles(TreeTests.Child(TreeTests.Child(tree, "Toolbar"), "Draw")));
            Assert.Equal(new[] { "Circle", "- -", "Line" }, TreeTests.Titles(TreeTests.Child(TreeTests.Child(tree, "Menu"), "Draw")));
            Database saved = Cuix.WriteAndRead(db);
            // IsSeparator is a string on toolbar buttons and a bool on menu items, hence the
            // different checks.
            Assert.Equal(new[] { "false", "true" },
                saved.ToolbarRoot.GetToolBarByAlias("TB_DRAW").ToolbarItems.Cast<ToolbarButton>().Select(b => b.IsSeparator));
            Assert.Equal(new[] { "Circle", null, "Line" }, saved.PopMenuRoot.GetPopMenuByUID("ID_POP_DRAW").PopMenuSubElements
                .Cast<PopMenuItem>().Select(i => i.IsSeparator ? null : i.PropName));
        }

        [Fact]
        public void NewWorkspaceCanBeMadeCurrentAndDefaultAndStaysSoWhenSaved()
        {
            Database db = Cuix.OpenSample();
            WorkspaceRoot root = db.WorkspaceRoot;

            Assert.True(Run(root, "ID_MENU0004", root));
            WorkspaceConfig added = root.WorkspaceConfigRoot.WorkspaceConfigs.Cast<WorkspaceConfig>().Last();
            // The two commands run on the new config, with the root as parameter, make it current
            // and default.
            Assert.True(Run(added, "ID_MENU0005", root));
            Assert.True(Run(added, "ID_MENU0006", root));

            Database saved = Cuix.WriteAndRead(db);
            Assert.Equal(new[] { "Sample Classic", "Sample Drafting", "Workspace1" }, Names(saved.WorkspaceConfigs));
            Assert.Equal("Workspace1", saved.GetCurrentWorkSpace().WorkspaceName.AbcText);
            Assert.Equal("Workspace1", saved.DefaultWorkspaceName);
            // Only one config is marked as the user's and only one workspace is default, so the
            // earlier current and default workspaces were cleared.
            Assert.Single(saved.WorkspaceConfigs.Cast<WorkspaceConfig>(), c => c.myWorkspace);
            Assert.Single(saved.Workspaces.Cast<Workspace>(), w => w.DefaultWorkspace == "true");
        }

        [Fact]
        public void NewFlyoutAddsAToolbarThatItTargetsByAliasAndThatTheWorkspacesList()
        {
            Database db = Cuix.OpenSample();
            Toolbar draw = db.ToolbarRoot.GetToolBarByAlias("TB_DRAW");

            Assert.True(Run(draw, "ID_MENU0019", db.ToolbarRoot));
            // Run on Draw, a flyout is appended along with toolbar Toolbar1. Run on the button
            // draw[0], the next flyout, Toolbar2, goes right after that button, which is why
            // Toolbar2 comes first in the saved order.
            Assert.True(Run(draw[0], "ID_MENU0019", draw));

            Database saved = Cuix.WriteAndRead(db);
            ToolbarFlyout[] flyouts = saved.ToolbarRoot.GetToolBarByAlias("TB_DRAW").ToolbarItems.OfType<ToolbarFlyout>().ToArray();
            Assert.Equal(new[] { "Toolbar2", "Toolbar1" }, Names(flyouts));
            foreach (ToolbarFlyout flyout in flyouts)
            {
                // Each flyout finds its toolbar through pTargetAlias, shares that toolbar's name,
                // and the toolbar is listed in every workspace.
                Toolbar target = saved.ToolbarRoot.GetToolBarByAlias(flyout.pTargetAlias);
                Assert.Equal(flyout.PropName, target.PropName);
                Assert.All(saved.Workspaces.Cast<Workspace>(),
                    ws => Assert.NotNull(ws.WSToolBarRoot.getWSToolBarByPUID("SAMPLE", target.UID)));
            }
        }

        [Fact]
        public void PartCommandsAddToThePartialFileAndListItsMenuAndToolbarInTheMainWorkspaces()
        {
            DatabaseSet set = new DatabaseSet();
            Database main = Cuix.OpenSample(set);
            Database partial = Cuix.Open(Cuix.Copy("Partial.cuix"), set);
            CUIRootNode partialRoot = new CUIRootNode(partial, true, 1);

            // The commands add a toolbar, a menu and a shortcut menu to the partial file.
            Assert.True(Run(partialRoot, "ID_MENU0017", partialRoot));
            Assert.True(Run(partialRoot, "ID_MENU0020", partialRoot));
            Assert.True(Run(partialRoot, "ID_MENU0022", partialRoot));

            Toolbar toolbar = partial.ToolbarRoot.Toolbars.Cast<Toolbar>().Last();
            PopMenu[] menus = partial.PopMenuRoot.PopMenus.Cast<PopMenu>().Skip(1).ToArray();
            Assert.Equal("Toolbar1", toolbar.PropName);
            Assert.Equal(new[] { "Menu1", "Shortcut Menu1" }, Names(menus));
            // The partial's aliases are numbered on their own: its first new menu is POP1 and its
            // shortcut menu POP500.
            Assert.Equal(new[] { "POP1", "POP500" }, menus.Select(m => m.PropAliasName));
            foreach (Workspace ws in main.Workspaces)
            {
                // The main file's workspaces list the new toolbar and menu under the group
                // PARTIAL, but not the shortcut menu.
                Assert.NotNull(ws.WSToolBarRoot.getWSToolBarByPUID("PARTIAL", toolbar.UID));
                Assert.NotNull(ws.WSPopRoot.getWSPopByPUID("PARTIAL", menus[0].UID));
                Assert.Null(ws.WSPopRoot.getWSPopByPUID("PARTIAL", menus[1].UID));
            }
        }

        [Fact]
        public void NewMenusAreNamedAndAliasedInTurnAndReadBackWhenSaved()
        {
            Database db = Cuix.OpenSample();
            PopMenuRoot root = db.PopMenuRoot;
            AcceleratorMenuRoot shortcutMenus = new AcceleratorMenuRoot(db, root);

            Assert.True(Run(root, "ID_MENU0020", root));
            Assert.True(Run(root, "ID_MENU0020", root));
            Assert.True(Run(shortcutMenus, "ID_MENU0022", shortcutMenus));

            CUIRootNode tree = TreeTests.BuildTree(db);
            // The tree shows the shortcut menu under its own node, yet after saving it is one more
            // entry of PopMenus. Its alias is POP500, while the ordinary menus count up from POP1.
            Assert.Equal(new[] { "Draw", "Menu1", "Menu2" }, TreeTests.Titles(TreeTests.Child(tree, "Menu")));
            Assert.Equal(new[] { "Shortcut Menu1" }, TreeTests.Titles(TreeTests.Child(tree, "Shortcut Menu")));
            Database saved = Cuix.WriteAndRead(db);
            PopMenu[] menus = saved.PopMenuRoot.PopMenus.Cast<PopMenu>().ToArray();
            Assert.Equal(new[] { "Draw", "Menu1", "Menu2", "Shortcut Menu1" }, Names(menus));
            Assert.Equal(new[] { "POP1", "POP2", "POP3", "POP500" }, menus.Select(m => m.PropAliasName));
            // The new menus are empty. Of them, only ordinary menus are listed in the workspace.
            Assert.All(menus.Skip(1), m => Assert.Equal(0, m.SubNodeCount));
            WSPopRoot draftingMenus = saved.GetWorkspace("Sample Drafting").WSPopRoot;
            Assert.NotNull(draftingMenus.getWSPopByPUID("SAMPLE", menus[1].UID));
            Assert.Null(draftingMenus.getWSPopByPUID("SAMPLE", menus[3].UID));
        }

        [Fact]
        public void NewSubMenuIsAnUnlistedMenuReferencedFromItsParentAndIsSaved()
        {
            Database db = Cuix.OpenSample();
            PopMenu draw = db.PopMenuRoot.GetPopMenuByUID("ID_POP_DRAW");
            CuiObject circle = draw.PopMenuSubElements.Cast<CuiObject>().Single();

            Assert.True(Run(draw, "ID_MENU0021", draw));
            // Run on Draw, the submenu Menu1 is appended at the end; run on circle, Menu2 goes
            // right after that item, which gives Circle, Menu2, Menu1.
            Assert.True(Run(circle, "ID_MENU0021", draw));

            CUIRootNode tree = TreeTests.BuildTree(db);
            // The submenus do not appear as top-level menus. Once saved they are reached through
            // PopMenuRef entries, have no aliases and are not listed in any workspace.
            Assert.Equal(new[] { "Draw" }, TreeTests.Titles(TreeTests.Child(tree, "Menu")));
            Assert.Equal(new[] { "Circle", "Menu2", "Menu1" }, TreeTests.Titles(TreeTests.Child(TreeTests.Child(tree, "Menu"), "Draw")));
            Database saved = Cuix.WriteAndRead(db);
            PopMenuRef[] refs = saved.PopMenuRoot.GetPopMenuByUID("ID_POP_DRAW").PopMenuSubElements.OfType<PopMenuRef>().ToArray();
            Assert.Equal(new[] { "Menu2", "Menu1" }, refs.Select(r => r.getRefPopMenu().PropName));
            Assert.All(refs, r => Assert.Empty(r.getRefPopMenu().Aliass));
            Assert.Null(saved.GetWorkspace("Sample Classic").WSPopRoot.getWSPopByPUID("SAMPLE", refs[0].pUID));
        }

        [Fact]
        public void NewOverridesAndDoubleClickActionsAreNumberedFromTheResourceTextAndSaved()
        {
            Database db = Cuix.OpenSample();
            CUIRootNode tree = new CUIRootNode(db);
            // The sample has no overrides; the tree adds the other absent roots the same way.
            Assert.True(db.appendObj("OverrideRoot", new OverrideRoot(db)));
            CuiObject overrides = (CuiObject)TreeTests.Child(TreeTests.Child(tree, "Keyboard Shortcuts"), "Temporary Overrides");

            Assert.Same(db.OverrideRoot, overrides);
            // Two runs on the override root give Temporary Override1 and 2, and one run on the
            // double-click root gives Double Click Action1.
            Assert.True(Run(overrides, "ID_MENU0023", overrides));
            Assert.True(Run(overrides, "ID_MENU0023", overrides));
            Assert.True(Run(db.DoubleClickRoot, "ID_MENU0024", db.DoubleClickRoot));
            // An override read from a file runs macros of the group when its key goes down and up.
            Override first = db.OverrideRoot.Overrides.Cast<Override>().First();
            first.OverrideItemDown.MenuItem.MacroRef.MenuMacroID = "ID_MM_LINE";
            first.OverrideItemUp.MenuItem.MacroRef.MenuMacroID = "ID_MM_CIRCLE";
            first.PropMacro1 = "^C^C_line ";
            first.PropMacro2 = "^C^C_circle ";

            Database saved = Cuix.WriteAndRead(db);
            Assert.Equal(new[] { "Temporary Override1", "Temporary Override2" }, Names(saved.OverrideRoot.Overrides));
            Override read = saved.OverrideRoot.Overrides.Cast<Override>().First();
            // Both macro strings survive the save and reload.
            Assert.Equal(new[] { "^C^C_line ", "^C^C_circle " }, new[] { read.PropMacro1, read.PropMacro2 });
            Assert.Equal(new[] { "Double Click Action1" }, Names(saved.DoubleClickRoot.DoubleClickActions));
        }

        [Fact]
        public void NewImageTileMenusAreAddedAndSaved()
        {
            Database db = Cuix.OpenSample();
            ImageMenuRoot root = db.ImageMenuRoot;

            Assert.True(Run(root, "ID_MENU0029", root));
            Assert.True(Run(root, "ID_MENU0029", root));

            string[] uids = root.ImageMenus.Cast<ImageMenu>().Select(m => m.UID).ToArray();
            Assert.Equal(2, uids.Distinct().Count());
            // The two new image menus have distinct UIDs and come back in the same order.
            Assert.Equal(uids, Cuix.WriteAndRead(db).ImageMenuRoot.ImageMenus.Cast<ImageMenu>().Select(m => m.UID));
        }

        [Fact]
        public void NewMouseButtonIsBlankAndClearAssignmentBlanksAButtonForGood()
        {
            Database db = Cuix.OpenSample();
            // Building the tree adds absent roots to db, as the override test's comment notes,
            // before db.MouseButtonRoot is used below.
            new CUIRootNode(db);
            ButtonGroup group = new ButtonGroup(db);
            group.init();
            group.PropAliasName = "AUX1";
            // A new button group with alias AUX1 is added, and a macro is dropped into it so that
            // it holds one assigned button.
            Assert.True(db.MouseButtonRoot.insertCuiObject(null, group, false));
            Assert.True(group.insertCuiObject(null, db.GetMenuMarco("ID_MM_LINE"), false, true, CuiMenuCmdOp.kDropOp));
            ButtonItem assigned = group.ButtonItems.Cast<ButtonItem>().Single();

            Assert.True(Run(group, "ID_MENU0025", group));
            // One command adds a new button to the group, and the other clears the assigned one.
            // After the reload both are blank lines with no menu item.
            Assert.True(Run(assigned, "ID_MENU0026", group));

            Database saved = Cuix.WriteAndRead(db);
            ButtonItem[] buttons = saved.MouseButtonRoot.ButtonGroups.Cast<ButtonGroup>().Single()
                .ButtonItems.Cast<ButtonItem>().ToArray();
            Assert.Equal(2, buttons.Length);
            Assert.All(buttons, b => Assert.True(b.BlankLine && b.MenuItem == null));
        }

        [Fact]
        public void UnloadLispTakesTheFileOffTheList()
        {
            Database db = Cuix.OpenSample();
            LSPFiles lispFiles = new LSPFiles(db);
            // What Load LISP does once its file dialog is answered.
            Assert.True(db.appendObj("LSPFiles", lispFiles));
            // The relationship and the part data are added for the LISP part before any file is
            // listed in it.
            Assert.True(db.addRelationship("/LSPFiles.cui") && db.addPartData("/LSPFiles.cui"));
            lispFiles.AddSubElement(new LSPFile(db) { LSPFilePath = @"C:\Lisp\one.lsp" });
            lispFiles.AddSubElement(new LSPFile(db) { LSPFilePath = @"C:\Lisp\two.lsp" });
            // Saving and reloading makes the unload act on the LISP list as it was read back, not
            // on the objects built above.
            Database loaded = Cuix.WriteAndRead(db);

            // Unloading the first file leaves only two.lsp once the result is saved and read
            // again.
            Assert.True(Run(loaded.LSPFiles.LISPFiles.Cast<LSPFile>().First(), "ID_MENU0028", loaded.LSPFiles));

            Assert.Equal(new[] { @"C:\Lisp\two.lsp" },
                Cuix.WriteAndRead(loaded).LSPFiles.LISPFiles.Cast<LSPFile>().Select(f => f.LSPFilePath));
        }

        [Fact]
        public void CommandsRunOnTheWrongContainerChangeNothing()
        {
            Database db = Cuix.OpenSample();

            // Each command gets a container of the wrong kind, or null, as parameter. Each returns
            // false, and the counts below show the sample's two configs, one toolbar and one menu
            // are unchanged.
            Assert.False(Run(db.WorkspaceRoot, "ID_MENU0004", db.ToolbarRoot));
            Assert.False(Run(db.ToolbarRoot, "ID_MENU0017", db.PopMenuRoot));
            Assert.False(Run(db.PopMenuRoot, "ID_MENU0020", null));

            Assert.Equal(2, db.WorkspaceConfigs.Cast<CuiObject>().Count());
            Assert.Single(db.ToolbarRoot.Toolbars.Cast<CuiObject>());
            Assert.Single(db.PopMenuRoot.PopMenus.Cast<CuiObject>());
        }
    }
}
