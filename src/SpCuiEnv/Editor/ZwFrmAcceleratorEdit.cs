using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RaltaRen
{
    /// <summary>
    /// Summary description for ZwFrmAcceleratorEdit: press the new shortcut key, such as CTRL+SHIFT+A.
    /// </summary>
    public class ZwFrmAcceleratorEdit : ZwFrmLongStringEdit
    {
        public string m_sAccelerator		= "";
		private eAcceleratorType m_typeProp;
		private List<ICuiAccelerator> m_accelerators;
		private System.Windows.Forms.Label labelAssigned;

		public ZwFrmAcceleratorEdit(string sAccelerator, eAcceleratorType typeProp, List<ICuiAccelerator> accelerators)
			: base(sAccelerator)
		{
			m_sAccelerator = sAccelerator;
			m_typeProp = typeProp;
			m_accelerators = accelerators;

			this.labelAssigned = new System.Windows.Forms.Label();
			this.labelAssigned.Location = new System.Drawing.Point(12, 40);
			this.labelAssigned.Name = "labelAssigned";
			this.labelAssigned.Size = new System.Drawing.Size(303, 84);
			this.Controls.Add(this.labelAssigned);
			this.textBox.Multiline = false;
			this.textBox.ReadOnly = true;
			this.textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.Name = "ZwFrmAcceleratorEdit";
			this.Text = "Shortcut Keys";
			ShowAssigned();
		}

		/// OK is used to close the dialog with a return code of DialogResult.Yes
		protected override void btnOK_Click(object sender, System.EventArgs e)
		{
			m_sAccelerator = textBox.Text;
			this.DialogResult = DialogResult.Yes;
		}

		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			e.SuppressKeyPress = true;
			string sKey = GetKeyName(e.KeyCode);
			if (sKey == null)
				return;
			textBox.Text = (e.Control ? "CTRL+" : "") + (e.Shift ? "SHIFT+" : "") + (e.Alt ? "ALT+" : "") + sKey;
			ShowAssigned();
		}

		//键名与MenuAccelerator、Override中的一致, 修饰键返回null
		private static string GetKeyName(Keys key)
		{
			if (key >= Keys.D0 && key <= Keys.D9)
				return ((int)(key - Keys.D0)).ToString();
			if (key >= Keys.NumPad0 && key <= Keys.NumPad9)
				return "NUMPAD" + (int)(key - Keys.NumPad0);
			switch (key)
			{
				case Keys.ShiftKey:
				case Keys.ControlKey:
				case Keys.Menu:
					return null;
				case Keys.PageUp:
					return "PAGE UP";
				case Keys.PageDown:
					return "PAGE DOWN";
			}
			return key.ToString().ToUpper();
		}

		//显示同类快捷键中已使用该键的对象
		private void ShowAssigned()
		{
			labelAssigned.Text = "";
			if (m_accelerators == null || string.IsNullOrEmpty(textBox.Text))
				return;
			foreach (ICuiAccelerator accelerator in m_accelerators)
			{
				if (accelerator != null && accelerator.TypeProp == m_typeProp
					&& string.Equals(accelerator.MainKeyProp, textBox.Text, StringComparison.OrdinalIgnoreCase))
				{
					labelAssigned.Text += accelerator.NameProp + Environment.NewLine;
				}
			}
		}
    }
}
