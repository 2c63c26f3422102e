using System.IO;
using System.Linq;
using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    public class DatabaseFileTests
    {
        private static void AssertSampleContent(Database db)
        {
            Assert.Equal("SAMPLE", db.MenuGroup.MenuGroupName);
            Assert.Equal("^C^C_line", db.GetMenuMarco("ID_MM_LINE").PropMacro);
            Assert.Equal("Sample Classic", db.GetCurrentWorkSpace().WorkspaceName.AbcText);
            Assert.Equal("Sample Classic", db.DefaultWorkspaceName);
            Toolbar toolbar = db.ToolbarRoot.GetToolBarByAlias("TB_DRAW");
            Assert.Equal("Draw", toolbar.ToolbarName.AbcText);
            ToolbarButton button = toolbar.ToolbarItems.Cast<ToolbarButton>().Single();
            Assert.Equal("ID_MM_LINE", button.MenuItem.MacroRef.MenuMacroID);
        }

        [Fact]
        public void ReadGivesTheParts()
        {
            Database db = Cuix.OpenSample();

            AssertSampleContent(db);
            Assert.Same(db.ToolbarRoot, db["ToolbarRoot"]);
        }

        [Fact]
        public void WrittenFileReadsBackWithTheSameContent()
        {
            Database db = Cuix.OpenSample();
            string path = Path.Combine(Cuix.NewFolder(), "Saved.cuix");

            Assert.Equal(FilerStatus.kOk, db.write(path));

            AssertSampleContent(Cuix.Open(path));
        }
    }
}
