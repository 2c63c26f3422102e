/*
 * Tests of the editor's node tree. BuildTree puts a root node for the main file above a
 * partial-files node that holds one root per partial file. Title, Titles, Child and Show read
 * nodes by the text getData returns, and Show renders the fully expanded tree as indented lines.
 * The tests compare titles and information texts, how workspace items from other files are named,
 * and the mouse button and tab selector nodes. They also check that a file saved after its tree
 * was built shows the same tree when read back.
 */
using System.Collections.Generic;
using System.Linq;
using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    public class TreeTests
    {
        /// <summary>The editor's tree: the main file's root node, with the partial files under a node of their own.</summary>
        internal static CUIRootNode BuildTree(Database main, params Database[] partials)
        {
            CUIRootNode root = new CUIRootNode(main);
            CUIPartialNode partialNode = new CUIPartialNode(main);
            foreach (Database partial in partials)
            {
                // Every partial gets a root of its own under the single partial-files node.
                partialNode.AddSubNode(new CUIRootNode(partial, true, 1));
            }
            // The partial-files node comes last among the root's titles.
            root.AddPatrilCuiNode(partialNode);
            return root;
        }

        internal static string Title(ICuiTreeNode node)
        {
            // A node that is not a CuiObject fails the cast, so every node these helpers touch
            // must be one.
            return (string)((CuiObject)node).getData();
        }

        internal static string[] Titles(ICuiTreeNode node)
        {
            return node.SubNodeList.Select(Title).ToArray();
        }

        internal static ICuiTreeNode Child(ICuiTreeNode node, string title)
        {
            // Single fails when no child, or more than one child, has the title, which keeps each
            // lookup exact.
            return node.SubNodeList.Single(n => Title(n) == title);
        }

        /// <summary>What the editor's tree view shows of node, fully expanded: one indented title a line.</summary>
        internal static List<string> Show(ICuiTreeNode node, int depth = 0)
        {
            // Two spaces a level; for example, a depth-2 node's title starts after four spaces.
            List<string> lines = new List<string> { new string(' ', 2 * depth) + Title(node) };
            // Both checks guard the recursion; a node that reports children but has no list adds
            // only its own line.
            if (node.HasSubNode && node.SubNodeList != null)
            {
                foreach (ICuiTreeNode sub in node.SubNodeList)
                {
                    lines.AddRange(Show(sub, depth + 1));
                }
            }
            return lines;
        }

        [Fact]
        public void TreeShowsTheRootsUnderTheirResourceTitlesAndTheFilesContent()
        {
            DatabaseSet set = new DatabaseSet();
            // Both files are opened into the same DatabaseSet, and the main tree's view of the
            // partial depends on its membership there.
            Database db = Cuix.OpenSample(set);

            CUIRootNode root = BuildTree(db, Cuix.Open(Cuix.Copy("Partial.cuix"), set));

            Assert.Equal("SAMPLE", Title(root));
            Assert.Equal(new[] { "Workspace", "Quick Access Toolbars", "Ribbon", "Toolbar", "Menu", "Menus (No Document Open)",
                "Quick Properties", "Shortcut Menu", "Keyboard Shortcuts", "Double Click Actions", "Mouse Buttons", "LISP Files",
                "Partial Customization Files" }, Titles(root));
            Assert.Equal(new[] { "Sample Classic", "Sample Drafting" }, Titles(Child(root, "Workspace")));
            Assert.Equal(new[] { "Draw" }, Titles(Child(Child(Child(root, "Workspace"), "Sample Classic"), "Toolbar")));
            Assert.Equal(new[] { "Line" }, Titles(Child(Child(root, "Toolbar"), "Draw")));
            Assert.Equal(new[] { "Circle" }, Titles(Child(Child(root, "Menu"), "Draw")));
            Assert.Equal(new[] { "Line" }, Titles(Child(Child(root, "Keyboard Shortcuts"), "Shortcut Keys")));
            ICuiTreeNode partial = Child(Child(root, "Partial Customization Files"), "PARTIAL");
            // A partial's root lists the main root's children without Workspace and without
            // Partial Customization Files. Of the 13 titles, it keeps the 11 from Quick Access
            // Toolbars to LISP Files.
            Assert.Equal(Titles(root).Skip(1).Take(11), Titles(partial));
            Assert.Equal(new[] { "Partial Tools" }, Titles(Child(partial, "Toolbar")));
        }

        [Fact]
        public void InformationOfEachRootIsTitledLikeItsNodeAndJoinsItsResourceTexts()
        {
            CUIRootNode root = BuildTree(Cuix.OpenSample());

            ICuiInformation[] infos = root.SubNodeList.OfType<ICuiInformation>().ToArray();

            // Twelve of the root's children carry information, each titled like its node.
            // Paragraphs are joined by a blank line, and none of them is empty.
            Assert.Equal(12, infos.Length);
            Assert.All(infos, info => Assert.Equal(Title((ICuiTreeNode)info), info.InfoTitle));
            Assert.All(infos, info => Assert.All(info.Information.Split(new[] { "\n\n" }, System.StringSplitOptions.None),
                paragraph => Assert.False(string.IsNullOrWhiteSpace(paragraph))));
            Assert.Equal(DbResourceUtil.GetString("ID_INFO3639") + "\n\n" + DbResourceUtil.GetString("ID_INFO3707"),
                ((ICuiInformation)Child(root, "Workspace")).Information);
            // The partial-files text ends with a resource string formatted with the product name.
            Assert.EndsWith("\n\n" + string.Format(DbResourceUtil.GetString("ID_INFO3721"), DbResourceUtil.GetOemProductName()),
                ((ICuiInformation)Child(root, "Partial Customization Files")).Information);
        }

        [Fact]
        public void WorkspaceItemsOfAnotherFileShowItsGroupAndOfAnUnloadedOneShowAsMissing()
        {
            DatabaseSet set = new DatabaseSet();
            Database db = Cuix.OpenSample(set);
            Database partial = Cuix.Open(Cuix.Copy("Partial.cuix"), set);
            CUIRootNode partialRoot = new CUIRootNode(partial, true, 1);
            // Running ID_MENU0017 on the partial root adds a toolbar to the partial file. The main
            // workspace then lists it with the partial's name in brackets.
            Assert.True(MenuCommandTests.Run(partialRoot, "ID_MENU0017", partialRoot));

            ICuiTreeNode toolbars = Child(Child(Child(BuildTree(db, partial), "Workspace"), "Sample Classic"), "Toolbar");

            Assert.Equal(new[] { "Draw", "Toolbar1 (PARTIAL)" }, Titles(toolbars));
            // The same node list is read again after the partial leaves the set, so titles are
            // worked out on each read, and the item turns into a numbered missing item.
            set.Databases.Remove(partial);
            Assert.Equal(new[] { "Draw", "Missing item 1 (PARTIAL)" }, Titles(toolbars));
        }

        [Fact]
        public void MouseButtonGroupsAreTitledByTheirAliasAndButtonsNumberedFromTwo()
        {
            Database db = Cuix.OpenSample();
            CUIRootNode root = BuildTree(db);
            // Five groups are inserted and five titles expected. AUX1 to AUX4 take the click
            // titles, the lower-case aux2 included, and MY_BUTTONS keeps its alias.
            foreach (string alias in new[] { "AUX1", "aux2", "AUX3", "AUX4", "MY_BUTTONS" })
            {
                ButtonGroup group = new ButtonGroup(db);
                group.init();
                group.PropAliasName = alias;
                Assert.True(db.MouseButtonRoot.insertCuiObject(null, group, false));
            }
            ButtonGroup click = db.MouseButtonRoot.ButtonGroups.Cast<ButtonGroup>().First();

            // The Line macro dropped on the first group becomes button 2. ID_MENU0025 then adds a
            // button with no macro, shown as (none).
            Assert.True(click.insertCuiObject(null, db.GetMenuMarco("ID_MM_LINE"), false, true, CuiMenuCmdOp.kDropOp));
            Assert.True(MenuCommandTests.Run(click, "ID_MENU0025", click));

            ICuiTreeNode mouseButtons = Child(root, "Mouse Buttons");
            Assert.Equal(new[] { "Click", "Shift + Click", "Ctrl + Click", "Ctrl + Shift + Click", "MY_BUTTONS" },
                Titles(mouseButtons));
            Assert.Equal(new[] { "Button 2: Line", "Button 3: (none)" }, Titles(Child(mouseButtons, "Click")));
        }

        [Fact]
        public void TabSelectorShowsTheOneTabItNamesAndNoneOnceItNamesNone()
        {
            RibbonTabSelector selector = new RibbonTabSelector(Cuix.OpenSample()) { Tabs = "ID_TAB_HOME" };

            Assert.True(selector.HasSubNode);
            // SubNodeCount follows the list, and an empty Tabs string leaves no child.
            Assert.Equal(selector.SubNodeList.Count, selector.SubNodeCount);
            selector.Tabs = "";
            Assert.False(selector.HasSubNode);
            Assert.Equal(0, selector.SubNodeCount);
        }

        [Fact]
        public void RootsTheTreeAddsToTheFileAreSavedAndShowTheSameWhenReadBack()
        {
            Database db = Cuix.OpenSample();
            // The sample has no double-click root until the tree is built. The tree taken before
            // saving must match the one built from the read-back file.
            Assert.Null(db.DoubleClickRoot);
            List<string> shown = Show(BuildTree(db));

            Database saved = Cuix.WriteAndRead(db);

            Assert.NotNull(saved.DoubleClickRoot);
            Assert.NotNull(saved.LSPFiles);
            Assert.Equal(shown, Show(BuildTree(saved)));
        }
    }
}
