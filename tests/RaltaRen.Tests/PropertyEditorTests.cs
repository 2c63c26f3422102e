/*
 * Drives the modal property editors of the package objects the way a property grid does, without a
 * real grid. Edit asks the property's descriptor for its UITypeEditor, passes the GridEntry in as
 * both context and service provider, and returns the value the editor hands back. The onShown
 * callback receives the editor's form to read or fill its controls and close it. Some tests then
 * write the result back through the descriptor, as a grid would, to check how the property stores
 * it.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    public class PropertyEditorTests
    {
        private static object Edit(object obj, string property, Action<Form> onShown)
        {
            // The GridEntry is handed the callback so that it runs on the editor's form once that
            // form is shown.
            GridEntry entry = new GridEntry(obj, property, onShown);
            UITypeEditor editor = (UITypeEditor)entry.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
            // Every editor tested here must be modal.
            Assert.Equal(UITypeEditorEditStyle.Modal, editor.GetEditStyle(entry));
            // The current value read through the descriptor is the starting value, and the
            // editor's result is returned without being stored.
            return editor.EditValue(entry, entry, entry.PropertyDescriptor.GetValue(obj));
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // The search includes nested controls, and exactly one control may have the name.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Builds a callback that types the text and then clicks OK, or the named button, for
        /// example "btnCancel".
        /// </summary>
        private static Action<Form> Type(string text, string button = "btnOK")
        {
            return form =>
            {
                Find<TextBox>(form, "textBox").Text = text;
                Find<Button>(form, button).PerformClick();
            };
        }

        private static MenuAccelerator LineShortcut(Database db)
        {
            // As the editor's tree lists it: that makes the root its parent.
            return db.AcceleratorRoot.SubNodeList.Cast<MenuAccelerator>().Single(a => a.UID == "ID_MA_LINE");
        }

        [Fact]
        public void AliasEditorSetsTheToolbarAliasesFromItsLines()
        {
            Database db = Cuix.OpenSample();
            Toolbar toolbar = db.ToolbarRoot.GetToolBarByAlias("TB_DRAW");
            string[] shown = null;

            object result = Edit(toolbar, "PropAliasName", form =>
            {
                shown = Find<TextBox>(form, "textBox").Lines;
                // Lines are trimmed and blank lines dropped. For example, "TB_DRAW", "  DRAW2 ",
                // "" and "DRAW3" become three aliases joined with ", ".
                Type("TB_DRAW\r\n  DRAW2 \r\n\r\nDRAW3")(form);
            });

            Assert.Equal(new[] { "TB_DRAW" }, shown);
            Assert.Equal("TB_DRAW, DRAW2, DRAW3", result);
            Assert.Equal(3, ((CuiObjectContainer)toolbar.Aliass).ChildCount);
            // The toolbar can now be found by a new alias, and the database is marked modified.
            Assert.Same(toolbar, db.ToolbarRoot.GetToolBarByAlias("DRAW3"));
            Assert.True(db.Modified);
        }

        [Fact]
        public void AliasEditorShowsOneAliasALineAndLeavesUnchangedAliasesAlone()
        {
            Database db = Cuix.OpenSample();
            Toolbar toolbar = db.ToolbarRoot.GetToolBarByAlias("TB_DRAW");
            // Sets up two aliases from one comma-separated string before the editor is opened.
            CuiAttributeHelper.SetAlias("TB_DRAW, DRAW2", (CuiObjectContainer)toolbar.Aliass, db);
            CuiObject first = ((CuiObjectContainer)toolbar.Aliass)[0];
            string[] shown = null;

            object result = Edit(toolbar, "PropAliasName", form =>
            {
                shown = Find<TextBox>(form, "textBox").Lines;
                // OK is clicked without any typing.
                Find<Button>(form, "btnOK").PerformClick();
            });

            Assert.Equal(new[] { "TB_DRAW", "DRAW2" }, shown);
            Assert.Equal("TB_DRAW, DRAW2", result);
            // An unchanged alias keeps its original object, and the database is not marked
            // modified.
            Assert.Same(first, ((CuiObjectContainer)toolbar.Aliass)[0]);
            Assert.False(db.Modified);
        }

        [Fact]
        public void LongStringEditorGivesTheMacroTextToTheGrid()
        {
            Database db = Cuix.OpenSample();
            MenuMacro macro = db.GetMenuMarco("ID_MM_LINE");
            string shown = null;

            object result = Edit(macro, "PropMacro", form =>
            {
                shown = Find<TextBox>(form, "textBox").Text;
                Type("^C^C_line\r\n_circle")(form);
            });
            // The editor only returns the text; writing it back through the descriptor stores the
            // multi-line macro in the command.
            new GridEntry(macro, "PropMacro").PropertyDescriptor.SetValue(macro, result);

            Assert.Equal("^C^C_line", shown);
            Assert.Equal("^C^C_line\r\n_circle", result);
            Assert.Equal("^C^C_line\r\n_circle", macro.Macro.Command.NameText);
        }

        [Fact]
        public void LabelEditorOfAButtonStoresDistinctLabelsInItsMacro()
        {
            Database db = Cuix.OpenSample();
            CuiObject button = db.ToolbarRoot.GetToolBarByAlias("TB_DRAW").ToolbarItems.Cast<CuiObject>().Single();
            string name = null;

            object result = Edit(button, "PropLabel", form =>
            {
                name = Find<Label>(form, "labelDisplayName").Text;
                // Labels are split at commas and trimmed, with empty and repeated ones dropped. So
                // "draw, lines,draw ,, x" becomes "draw, lines, x".
                Type("draw, lines,draw ,, x")(form);
            });

            // The dialog shows the button's display name, and the labels end up on the macro the
            // button runs.
            Assert.Equal("Line", name);
            Assert.Equal("draw, lines, x", result);
            Assert.Equal("draw, lines, x", db.GetMenuMarco("ID_MM_LINE").PropLabel);
            Assert.True(db.Modified);
        }

        [Fact]
        public void CancelInEachEditorKeepsTheOldValue()
        {
            Database db = Cuix.OpenSample();
            Toolbar toolbar = db.ToolbarRoot.GetToolBarByAlias("TB_DRAW");
            MenuMacro macro = db.GetMenuMarco("ID_MM_LINE");
            MenuAccelerator shortcut = LineShortcut(db);

            // Cancel returns the starting value. The label of this macro starts as "".
            Assert.Equal("TB_DRAW", Edit(toolbar, "PropAliasName", Type("OTHER", "btnCancel")));
            Assert.Equal("^C^C_line", Edit(macro, "PropMacro", Type("_other", "btnCancel")));
            Assert.Equal("", Edit(macro, "PropLabel", Type("other", "btnCancel")));
            Assert.Equal("CTRL+L", Edit(shortcut, "PropKeytip", Type("CTRL+K", "btnCancel")));

            Assert.Equal("TB_DRAW", CuiAttributeHelper.GetAlias((CuiObjectContainer)toolbar.Aliass));
            // After the cancelled label edit the macro still has no tag, and nothing is marked
            // modified.
            Assert.Equal(0, ((CuiObjectContainer)macro.Macro.Tagss).ChildCount);
            Assert.Equal("CTRL+L", shortcut.MainKeyProp);
            Assert.False(db.Modified);
        }

        [Fact]
        public void AcceleratorEditorGivesTheTypedShortcutKey()
        {
            Database db = Cuix.OpenSample();
            MenuAccelerator shortcut = LineShortcut(db);
            string shown = null;
            string caption = null;
            bool editable = false;

            object result = Edit(shortcut, "PropKeytip", form =>
            {
                TextBox box = Find<TextBox>(form, "textBox");
                shown = box.Text;
                editable = !box.ReadOnly;
                caption = form.Text;
                Type("ctrl+shift+a")(form);
            });
            // The typed text is returned as typed. Storing it upper-cases the key, and the part
            // before the last "+" becomes the modifier keys.
            new GridEntry(shortcut, "PropKeytip").PropertyDescriptor.SetValue(shortcut, result);

            Assert.Equal("CTRL+L", shown);
            Assert.True(editable);
            Assert.Equal("Shortcut Keys", caption);
            Assert.Equal("ctrl+shift+a", result);
            Assert.Equal("CTRL+SHIFT+A", shortcut.MainKeyProp);
            Assert.Equal("CTRL+SHIFT", shortcut.Accelerator.KeyCombo.accKeys);
        }

        [Fact]
        public void AcceleratorEditorGivesEveryKeyOfATemporaryOverride()
        {
            Database db = Cuix.OpenSample();
            // The sample has no override root; running the command in it creates the single
            // temporary override used below.
            Assert.True(db.appendObj("OverrideRoot", new OverrideRoot(db)));
            Assert.True(MenuCommandTests.Run(db.OverrideRoot, "ID_MENU0023", db.OverrideRoot));
            Override temporary = db.OverrideRoot.SubNodeList.Cast<Override>().Single();
            // Every non-empty key in Override_Key is tried in turn through the editor and then
            // written back.
            List<string> keys = Override.Override_Key.Values.Where(k => k != "").ToList();
            List<string> taken = new List<string>();

            List<string> refused = Cuix.AnswerMessageBoxes(() =>
            {
                foreach (string key in keys)
                {
                    new GridEntry(temporary, "PropKey").PropertyDescriptor.SetValue(temporary, Edit(temporary, "PropKey", Type(key)));
                    taken.Add(temporary.PropKey);
                }
            });

            // No message box was raised, and each key was stored exactly as it was chosen.
            Assert.Empty(refused);
            Assert.Equal(keys, taken);
        }

        [Fact]
        public void AcceleratorEditorShowsTheSiblingThatHoldsTheTypedKey()
        {
            Database db = Cuix.OpenSample();
            AcceleratorRoot root = db.AcceleratorRoot;
            // Adds a second accelerator for the circle macro, so that one of its siblings holds
            // CTRL+K.
            Assert.True(root.insertCuiObject(null, db.GetMenuMarco("ID_MM_CIRCLE"), false));
            MenuAccelerator circle = root.SubNodeList.Cast<MenuAccelerator>().Single(a => a.PropName == "Circle");
            circle.MainKeyProp = "CTRL+K";
            string[] assigned = new string[3];

            Edit(LineShortcut(db), "PropKeytip", form =>
            {
                TextBox box = Find<TextBox>(form, "textBox");
                Label label = Find<Label>(form, "labelAssigned");
                // The assigned label follows the text box as it changes: it names the sibling that
                // holds the key, is empty for a free key, and names the Line accelerator itself
                // for its own key in any case.
                box.Text = "CTRL+K";
                assigned[0] = label.Text.Trim();
                box.Text = "CTRL+J";
                assigned[1] = label.Text.Trim();
                box.Text = "ctrl+l";
                assigned[2] = label.Text.Trim();
                Find<Button>(form, "btnCancel").PerformClick();
            });

            Assert.Equal(new[] { "Circle", "", "Line" }, assigned);
        }

        [Fact]
        public void AcceleratorOutsideTheTreeIsNotEdited()
        {
            Database db = Cuix.OpenSample();
            MenuAccelerator shortcut = db.AcceleratorRoot.MenuAccelerators.Cast<MenuAccelerator>().Single();
            bool shown = false;

            // An accelerator that is not listed in the root's tree gets no dialog, and the editor
            // returns the current value.
            object result = Edit(shortcut, "PropKeytip", form =>
            {
                shown = true;
                Find<Button>(form, "btnCancel").PerformClick();
            });

            Assert.Equal("CTRL+L", result);
            Assert.False(shown);
        }
    }
}
