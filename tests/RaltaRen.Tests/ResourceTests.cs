/*
 * Tests of DbResourceUtil. Constructing it with a culture name picks the language whose strings
 * the static GetString calls then return. That choice is shared by every later lookup, so a test
 * that changes it puts en-US back. Other tests check that element names and messages read those
 * strings, and that the toolbar-control catalogue hands out copies with fresh ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    public class ResourceTests
    {
        [Fact]
        public void StringsComeFromTheLanguageLibraryAndUnknownIdsGiveNull()
        {
            // Only the effect on the static lookups is wanted; the instance itself is dropped.
            new DbResourceUtil("en-US");

            Assert.Equal("New Toolbar", DbResourceUtil.GetString("ID_MENU0017"));
            Assert.Equal("Command", DbResourceUtil.GetString("IDPC_COMMAND_NAME"));
            Assert.Null(DbResourceUtil.GetString("ID_NO_SUCH_STRING"));
        }

        [Fact]
        public void AMissingLanguageFolderGivesEmptyStrings()
        {
            try
            {
                new DbResourceUtil("xx-NOWHERE");

                // With no folder for the language, known and unknown ids alike give an empty
                // string, whereas under en-US an unknown id gives null.
                Assert.Equal("", DbResourceUtil.GetString("ID_MENU0017"));
                Assert.Equal("", DbResourceUtil.GetString("ID_NO_SUCH_STRING"));
            }
            finally
            {
                // Restored in finally so later tests see English strings even if an assertion
                // above fails.
                new DbResourceUtil("en-US");
            }
            Assert.Equal("New Toolbar", DbResourceUtil.GetString("ID_MENU0017"));
        }

        [Fact]
        public void NamesReadThroughAVariableOrAnAttributeComeFromTheLanguageLibrary()
        {
            Database db = Cuix.OpenSample();
            MenuMacro macro = db.GetMenuMarco("ID_MM_LINE");
            ToolbarControl layer = CuiControlElement.GetToolbarCtrlElem().Cast<ToolbarControl>()
                .Single(c => c.Control == "LayerControl");

            // The empty name is refused with a message box, and the command name stays Line.
            List<string> shown = Cuix.AnswerMessageBoxes(() => macro.PropCommandName = "");

            Assert.Equal("Layer Control", layer.PropName);
            Assert.Equal(new[] { "The command name cannot be empty. Enter a name." }, shown);
            Assert.Equal("Line", macro.PropCommandName);
        }

        [Fact]
        public void ToolbarControlFromTheCatalogueIsDroppedOnAToolbarAsACopy()
        {
            Database db = Cuix.OpenSample();
            Toolbar toolbar = db.ToolbarRoot.GetToolBarByAlias("TB_DRAW");
            ToolbarControl layer = CuiControlElement.GetToolbarCtrlElem().Cast<ToolbarControl>()
                .Single(c => c.Control == "LayerControl");

            // The dropped item is the toolbar's last one. It is a copy bound to db with its own
            // UID, while the catalogue entry keeps no database.
            Assert.True(toolbar.insertCuiObject(null, layer, true));

            ToolbarControl dropped = toolbar.ToolbarItems.Cast<CuiObject>().Last() as ToolbarControl;
            Assert.NotSame(layer, dropped);
            Assert.Equal("LayerControl", dropped.Control);
            Assert.Same(db, dropped.Database);
            Assert.NotEqual(layer.UID, dropped.UID);
            Assert.Null(layer.Database);
        }

        [Fact]
        public void ToolbarCatalogueHoldsEachKindOfToolbarControlOnceWithNewIds()
        {
            List<ToolbarControl> controls = CuiControlElement.GetToolbarCtrlElem().Cast<ToolbarControl>().ToList();

            Assert.Equal(Enum.GetNames(typeof(eToolbarControl)).OrderBy(n => n), controls.Select(c => c.Control).OrderBy(n => n));
            Assert.All(controls, c => Assert.Equal(c.Control, c.PropControl.ToString()));
            // Each id is ID_TBCTRL_ followed by five upper-case hexadecimal digits.
            Assert.All(controls, c => Assert.Matches("^ID_TBCTRL_[0-9A-F]{5}$", c.UID));
        }
    }
}
