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
            CuiObjectMenuCommand cmd = cmds.Single(c => c.Header == DbResourceUtil.GetString(headerId));
            Assert.True(cmd.CanExecute(parameter));
            return cmd.Execute(parameter);
        }

        [Fact]
        public void NewToolbarTakesItsNameAndAliasFromTheResourceText()
        {
            Database db = Cuix.OpenSample();
            ToolbarRoot root = db.ToolbarRoot;

            Assert.True(Run(root, "ID_MENU0017", root));
            Assert.True(Run(root, "ID_MENU0017", root));

            Toolbar[] added = root.Toolbars.Cast<Toolbar>().Skip(1).ToArray();
            Assert.Equal(new[] { "Toolbar1", "Toolbar2" }, added.Select(t => t.ToolbarName.AbcText));
            Assert.Equal("Toolbar2", CuiAttributeHelper.GetAlias(added[1].Aliass as CuiObjectContainer));
        }
    }
}
