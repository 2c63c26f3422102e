/*
 * Checks the Database lookups by macro ID, group name, alias and UID against the sample and
 * against a second file opened into the same DatabaseSet. The group-name lookup reaches other
 * databases of the set, while the macro, macro-group, toolbar and menu lookups stay within their
 * own database. A miss gives null rather than an exception.
 */
using System.Linq;
using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    public class LookupTests
    {
        [Fact]
        public void LookupsFindTheObjectsOfTheSample()
        {
            DatabaseSet set = new DatabaseSet();
            Database db = Cuix.OpenSample(set);
            Database partial = Cuix.Open(Cuix.Copy("Partial.cuix"), set);

            MenuMacro circle = db.GetMenuMarco("ID_MM_CIRCLE");
            Assert.Equal("^C^C_circle", circle.PropMacro);
            Assert.Contains(circle, db.GetMacroGroup("SAMPLE").MenuMacros.Cast<MenuMacro>());
            // The partial file's group is found from db through the shared set.
            Assert.Same(partial.MenuGroup, db.GetMenuGroupByName("PARTIAL"));
            Assert.Equal("ID_TB_DRAW", db.ToolbarRoot.GetToolBarByAlias("TB_DRAW").UID);
            Assert.Equal("Draw", db.PopMenuRoot.GetPopMenuByUID("ID_POP_DRAW").PopMenuName.AbcText);
        }

        [Fact]
        public void MacrosAreFoundInEveryGroupAndToolbarsByEveryAlias()
        {
            Database db = Cuix.OpenSample();
            // A custom macro from NewCustomMenuMacro is found by its UID and goes into the group
            // named User. A second alias added straight to the toolbar's alias container is
            // matched as well.
            MenuMacro custom = db.MenuGroup.NewCustomMenuMacro();
            Toolbar toolbar = db.ToolbarRoot.GetToolBarByAlias("TB_DRAW");
            Alias second = new Alias(db);
            second.NameText = "DRAW2";
            ((CuiObjectContainer)toolbar.Aliass).add(second);

            Assert.Same(custom, db.GetMenuMarco(custom.UID));
            Assert.Contains(custom, db.GetMacroGroup("User").MenuMacros.Cast<MenuMacro>());
            Assert.Same(toolbar, db.ToolbarRoot.GetToolBarByAlias("DRAW2"));
        }

        [Fact]
        public void LookupsMissWithNullAndKeepToTheirOwnDatabase()
        {
            DatabaseSet set = new DatabaseSet();
            Database db = Cuix.OpenSample(set);
            Cuix.Open(Cuix.Copy("Partial.cuix"), set);
            // With no DatabaseSet, not even the database's own group SAMPLE is found by name.
            Database alone = new Database(null, true);
            alone.read(Cuix.Copy("Sample.cuix"));

            Assert.Null(db.GetMenuMarco(null));
            Assert.Null(db.GetMenuMarco("ID_MM_PARTIAL_RECTANG"));
            Assert.Null(db.GetMacroGroup(null));
            Assert.Null(db.GetMacroGroup("PARTIAL"));
            Assert.Null(db.GetMenuGroupByName("NOPE"));
            Assert.Null(alone.GetMenuGroupByName("SAMPLE"));
            Assert.Null(db.ToolbarRoot.GetToolBarByAlias("TB_PARTIAL"));
            Assert.Null(db.PopMenuRoot.GetPopMenuByUID("ID_POP_PARTIAL"));
        }
    }
}
