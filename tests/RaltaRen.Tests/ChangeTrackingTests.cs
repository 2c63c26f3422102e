/*
 * Tests of ModifiedRev stamps and of two small helpers. A stamp takes MajorVersion and
 * MinorVersion from the database's MainVersion and holds a UserVersion count. ChangeModifiedRev
 * stamps the object it is called on, and ChangeSubNodesModifiedRev stamps the object's sub-nodes
 * but not the object. CuiRandom.GetRandom and the DataConvert safe parsers are checked at the end.
 */
using System;
using System.Linq;
using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    public class ChangeTrackingTests
    {
        /// <summary>
        /// Turns a stamp into a {major, minor, user} array so that one assertion compares all three
        /// parts; null means the object has no stamp.
        /// </summary>
        private static int[] Rev(CuiObject obj)
        {
            ModifiedRev rev = obj.ModifiedRev;
            return rev == null ? null : new[] { rev.MajorVersion, rev.MinorVersion, rev.UserVersion };
        }

        [Fact]
        public void DroppingAMacroOnAToolbarStampsTheToolbarWithTheProgramVersion()
        {
            Database db = Cuix.OpenSample();
            db.MainVersion = new Version(20, 3);
            Toolbar toolbar = db.ToolbarRoot.GetToolBarByAlias("TB_DRAW");
            CuiObject lineButton = toolbar.ToolbarItems.Cast<CuiObject>().Single();

            // Inserting the circle macro into the toolbar stamps the toolbar with 20.3 and a user
            // count of 1, while the line button already on it stays unstamped.
            Assert.True(toolbar.insertCuiObject(null, db.GetMenuMarco("ID_MM_CIRCLE"), false));

            Assert.Equal(new[] { 20, 3, 1 }, Rev(toolbar));
            Assert.Null(lineButton.ModifiedRev);
        }

        [Fact]
        public void WithoutAProgramVersionTheStampIsZeroZero()
        {
            Database db = Cuix.OpenSample();
            MenuMacro macro = db.GetMenuMarco("ID_MM_LINE");

            // MainVersion defaults to 0.0 (checked below), so a call with no argument gives {0, 0,
            // 1}.
            macro.ChangeModifiedRev();

            Assert.Equal(new[] { 0, 0, 1 }, Rev(macro));
            Assert.Equal(new Version(0, 0), db.MainVersion);
        }

        [Fact]
        public void ANonUserChangeClearsTheVersionButKeepsTheUserCount()
        {
            Database db = Cuix.OpenSample();
            db.MainVersion = new Version(20, 3);
            MenuMacro macro = db.GetMenuMarco("ID_MM_LINE");
            macro.ChangeModifiedRev(true);
            macro.ModifiedRev.UserVersion = 7;

            // A non-user change sets major and minor to 0 but keeps the user count of 7 that was
            // set by hand.
            macro.ChangeModifiedRev(false);

            Assert.Equal(new[] { 0, 0, 7 }, Rev(macro));
        }

        [Fact]
        public void SubNodesOfAMacroAndAPopMenuFollowThem()
        {
            Database db = Cuix.OpenSample();
            db.MainVersion = new Version(20, 3);
            MenuMacro macro = db.GetMenuMarco("ID_MM_LINE");
            PopMenu popMenu = db.PopMenuRoot.GetPopMenuByUID("ID_POP_DRAW");

            // Only macro.Macro and the pop menu's single sub-element get {20, 3, 1}; the macro and
            // the pop menu themselves stay null.
            macro.ChangeSubNodesModifiedRev(true);
            popMenu.ChangeSubNodesModifiedRev(true);

            Assert.Equal(new[] { 20, 3, 1 }, Rev(macro.Macro));
            Assert.Null(macro.ModifiedRev);
            Assert.Equal(new[] { 20, 3, 1 }, Rev(popMenu.PopMenuSubElements.Cast<CuiObject>().Single()));
            Assert.Null(popMenu.ModifiedRev);
        }

        [Fact]
        public void RandomIdsHaveTheAskedLengthUpToFive()
        {
            // Repeated 200 times so that the random output hits many values. The default is five
            // uppercase hex digits, and a hex length of 17 is capped at five. A decimal request
            // for 4 may give as few as one digit.
            for (int i = 0; i < 200; i++)
            {
                Assert.Matches("^[0-9A-F]{5}$", CuiRandom.GetRandom());
                Assert.Matches("^[0-9A-F]{3}$", CuiRandom.GetRandom(3, true));
                Assert.Matches("^[0-9A-F]{5}$", CuiRandom.GetRandom(17, true));
                Assert.Matches("^[0-9]{1,4}$", CuiRandom.GetRandom(4, false));
            }
        }

        [Fact]
        public void SafeParseFallsBackOnMissingOrBadText()
        {
            // Null or text that does not parse gives the fallback (7), and a negative number
            // parses normally.
            Assert.Equal(7, DataConvert.safeParseInt32(null, 7));
            Assert.Equal(7, DataConvert.safeParseInt32("abc", 7));
            Assert.Equal(-42, DataConvert.safeParseInt32("-42", 7));
            Assert.Equal(0.5, DataConvert.safeParseDouble(null, 0.5));
            Assert.Equal(0.5, DataConvert.safeParseDouble("x1", 0.5));
            Assert.Equal(2.0, DataConvert.safeParseDouble("2", 0.5));
        }
    }
}
