/*
 * Tests CuixNameRefParse.ParseNameRef, which turns a menu name reference into its display text. It
 * drops a leading DIESEL expression up to its gray (~) or check (!.) marker, and cuts out
 * parenthesized parts. Plain names and null pass through unchanged.
 */
using System.Linq;
using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    public class NameRefTests
    {
        [Fact]
        public void PlainMenuItemNameComesBackAsItIs()
        {
            Database db = Cuix.OpenSample();
            // OfType skips any sub elements that are not menu items; the draw pop menu holds
            // exactly one item.
            PopMenuItem item = db.PopMenuRoot.GetPopMenuByUID("ID_POP_DRAW").PopMenuSubElements
                .Cast<CuiObject>().OfType<PopMenuItem>().Single();

            Assert.Equal("Circle", CuixNameRefParse.ParseNameRef(item.NameRef.AbcText));
        }

        [Fact]
        public void DieselPrefixBeforeGrayOrCheckMarkIsDropped()
        {
            // The whole prefix up to and including the marker is removed. For example,
            // "$(if,...,~)Paper Space" gives "Paper Space".
            Assert.Equal("Paper Space", CuixNameRefParse.ParseNameRef("$(if,$(getvar,tilemode),~)Paper Space"));
            Assert.Equal("Grid", CuixNameRefParse.ParseNameRef("$(if,$(getvar,gridmode),!.)Grid"));
            // The short form "$~" is stripped the same way.
            Assert.Equal("Ortho", CuixNameRefParse.ParseNameRef("$~Ortho"));
        }

        [Fact]
        public void ParenthesizedPartInsideTheNameIsCutOut()
        {
            // The hotkey group "(&L)" is removed even when text follows it, as "Save As(&A)..."
            // gives "Save As...".
            Assert.Equal("Line", CuixNameRefParse.ParseNameRef("Line(&L)"));
            Assert.Equal("Save As...", CuixNameRefParse.ParseNameRef("Save As(&A)..."));
            Assert.Equal("Grid", CuixNameRefParse.ParseNameRef("$(if,$(getvar,gridmode),!.)Grid(&G)"));
            // A leading group such as "(dlg_1)" is removed too.
            Assert.Equal("dlg_1_control_1", CuixNameRefParse.ParseNameRef("(dlg_1)dlg_1_control_1"));
            // An unclosed parenthesis is not cut, so the text comes back unchanged.
            Assert.Equal("Line(&L", CuixNameRefParse.ParseNameRef("Line(&L"));
        }

        [Fact]
        public void NullPassesThrough()
        {
            Assert.Null(CuixNameRefParse.ParseNameRef(null));
        }
    }
}
