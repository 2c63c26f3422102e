/*
 * Tests for CuiAttributeHelper, each run on a fresh copy of Sample.cuix. Alias and label text is
 * split into the children of a CuiObjectContainer and joined back with ", ". AliasEquals and
 * LabelEquals compare that joined text exactly. HasSameAlias looks for any one entry the two
 * containers share, ignoring case. The numeric checks accept values on their bounds, and a refusal
 * shows a message box that AnswerMessageBoxes closes and reads.
 */
using System.Linq;
using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    public class AttributeHelperTests
    {
        /// <summary>
        /// Builds the container through SetAlias itself, so it relies on SetAlias splitting on the
        /// same ", " used here; ("X", "tb_draw") becomes "X, tb_draw" and then two children.
        /// </summary>
        private static CuiObjectContainer Aliases(Database db, params string[] names)
        {
            CuiObjectContainer con = new CuiObjectContainer();
            CuiAttributeHelper.SetAlias(string.Join(", ", names), con, db);
            return con;
        }

        /// <summary>
        /// Values of the children in container order, so assertions also check the order.
        /// </summary>
        private static string[] Texts(CuiObjectContainer con)
        {
            return con.Cast<CuiObject>().Select(o => o.Value).ToArray();
        }

        [Fact]
        public void AliasTextIsSplitAndJoinedOnCommaSpaceOnly()
        {
            Database db = Cuix.OpenSample();
            CuiObjectContainer con = new CuiObjectContainer();

            // Splitting "A, , B,C, D" on ", " gives "A", "", "B,C", "D"; the empty piece is
            // dropped and a comma with no space after it stays inside "B,C", so three children are
            // expected.
            CuiAttributeHelper.SetAlias("A, , B,C, D", con, db);
            Assert.Equal(new[] { "A", "B,C", "D" }, Texts(con));
            Assert.Equal("A, B,C, D", CuiAttributeHelper.GetAlias(con));

            // A null text leaves the three children in place, while "" (below) removes them all.
            CuiAttributeHelper.SetAlias(null, con, db);
            Assert.Equal(3, con.ChildCount);

            CuiAttributeHelper.SetAlias("", con, db);
            Assert.Equal(0, con.ChildCount);
            // An empty container gives null rather than "", and so does a null container.
            Assert.Null(CuiAttributeHelper.GetAlias(con));
            Assert.Null(CuiAttributeHelper.GetAlias(null));
        }

        [Fact]
        public void AliasEqualsComparesTheJoinedTextExactly()
        {
            Database db = Cuix.OpenSample();
            CuiObjectContainer two = Aliases(db, "TB_DRAW", "DRAW2");

            // The match is exact: the separator without its space, a change of case or a shorter
            // list all fail.
            Assert.True(CuiAttributeHelper.AliasEquals("TB_DRAW, DRAW2", two));
            Assert.False(CuiAttributeHelper.AliasEquals("TB_DRAW,DRAW2", two));
            Assert.False(CuiAttributeHelper.AliasEquals("tb_draw, DRAW2", two));
            Assert.False(CuiAttributeHelper.AliasEquals("TB_DRAW", two));
            // Null and "" both equal an empty container, but nothing equals a null container, not
            // even "".
            Assert.True(CuiAttributeHelper.AliasEquals(null, new CuiObjectContainer()));
            Assert.True(CuiAttributeHelper.AliasEquals("", new CuiObjectContainer()));
            Assert.False(CuiAttributeHelper.AliasEquals("", null));
        }

        [Fact]
        public void HasSameAliasFindsAnyCommonAliasIgnoringCase()
        {
            Database db = Cuix.OpenSample();
            // Aliass is used as the property is named. In the sample, the TB_DRAW toolbar and the
            // ID_POP_DRAW pop menu have no alias in common.
            CuiObjectContainer toolbar = db.ToolbarRoot.GetToolBarByAlias("TB_DRAW").Aliass as CuiObjectContainer;
            CuiObjectContainer popMenu = db.PopMenuRoot.GetPopMenuByUID("ID_POP_DRAW").Aliass as CuiObjectContainer;

            Assert.False(CuiAttributeHelper.HasSameAlias(toolbar, popMenu));
            // One shared entry is enough, and "tb_draw" matches "TB_DRAW" because case is ignored
            // here, unlike in AliasEquals.
            Assert.True(CuiAttributeHelper.HasSameAlias(toolbar, Aliases(db, "X", "tb_draw")));
            Assert.False(CuiAttributeHelper.HasSameAlias(toolbar, new CuiObjectContainer()));
            Assert.False(CuiAttributeHelper.HasSameAlias(null, toolbar));
        }

        [Fact]
        public void LabelEqualsComparesTheCommaSpaceJoinedText()
        {
            Database db = Cuix.OpenSample();
            CuiObjectContainer labels = CuiAttributeHelper.GetLabels(db.GetMenuMarco("ID_MM_LINE"));

            // The labels of ID_MM_LINE start out empty, so "" compares equal.
            Assert.True(CuiAttributeHelper.LabelEquals("", labels));
            // After SetLabels("draw,lines") the labels equal only "draw, lines", so the stored
            // text is joined with a comma and space even where the input had none.
            CuiAttributeHelper.SetLabels("draw,lines", labels, db);
            Assert.True(CuiAttributeHelper.LabelEquals("draw, lines", labels));
            Assert.False(CuiAttributeHelper.LabelEquals("draw,lines", labels));
            Assert.False(CuiAttributeHelper.LabelEquals("draw", labels));
            Assert.False(CuiAttributeHelper.LabelEquals("draw", null));

            // Unlike SetAlias, SetLabels with null clears the container.
            CuiAttributeHelper.SetLabels(null, labels, db);
            Assert.Equal(0, labels.ChildCount);
        }

        [Fact]
        public void ChecksAcceptValuesOnTheirBoundsAndRefuseOnePast()
        {
            // Zero passes IntPostiveCheck, and both 1 and 10 pass the 1..10 range, so the bounds
            // are inclusive.
            Assert.True(CuiAttributeHelper.IntCheck("-12"));
            Assert.True(CuiAttributeHelper.IntPostiveCheck("0"));
            Assert.True(CuiAttributeHelper.IntRangeCheck(1, 10, "1"));
            Assert.True(CuiAttributeHelper.IntRangeCheck(1, 10, "10"));
            Assert.True(CuiAttributeHelper.IntMultiCheck(3, 4, 12, "4"));
            Assert.True(CuiAttributeHelper.StringCheck(" ", "ID_DLG0024"));
            Assert.True(CuiAttributeHelper.WorkSpaceStringCheck("W"));
            // passed starts as true, so the later Assert.False proves the call made inside the
            // callback really returned false for 11, one past the upper bound.
            bool passed = true;
            Assert.Equal(new[] { "The value must be at least 1 and at most 10." },
                Cuix.AnswerMessageBoxes(() => passed = CuiAttributeHelper.IntRangeCheck(1, 10, "11")));
            Assert.False(passed);
        }

        [Fact]
        public void KeyHintsCheckAllowsAtMostThreeCharacters()
        {
            // Null and empty hints are accepted; four characters are one too many.
            Assert.True(CuiAttributeHelper.KeyHintsCheck(null));
            Assert.True(CuiAttributeHelper.KeyHintsCheck(""));
            Assert.True(CuiAttributeHelper.KeyHintsCheck("ABC"));
            Assert.False(CuiAttributeHelper.KeyHintsCheck("ABCD"));
        }
    }
}
