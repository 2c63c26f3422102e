/*
 * A single-line dialog edits a shortcut key string. While the text changes, it lists the names of
 * accelerators of the same type whose main key equals the text, ignoring case. The constructor
 * runs ShowAssigned once so the starting key is checked too. OK stores the text in m_sAccelerator
 * and closes the dialog with Yes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RaltaRen
{
    /// <summary>
    /// Summary description for ZwFrmAcceleratorEdit: type the new shortcut key, such as CTRL+SHIFT+A.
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
			this.textBox.TextChanged += (sender, e) => ShowAssigned();
			this.Name = "ZwFrmAcceleratorEdit";
			this.Text = DbResourceUtil.GetString("ID_INFO3730");
			ShowAssigned();
		}

		/// OK is used to close the dialog with a return code of DialogResult.Yes
		protected override void btnOK_Click(object sender, System.EventArgs e)
		{
			m_sAccelerator = textBox.Text;
			this.DialogResult = DialogResult.Yes;
		}

		//显示同类快捷键中已使用该键的对象
		private void ShowAssigned()
		{
			labelAssigned.Text = "";
			if (m_accelerators == null || string.IsNullOrEmpty(textBox.Text))
				return;
			foreach (ICuiAccelerator accelerator in m_accelerators)
			{
				// For example, typed text "ctrl+a" matches a same-type accelerator whose
				// MainKeyProp is "CTRL+A", so its name is added as a new line of the label.
				if (accelerator != null && accelerator.TypeProp == m_typeProp
					&& string.Equals(accelerator.MainKeyProp, textBox.Text, StringComparison.OrdinalIgnoreCase))
				{
					labelAssigned.Text += accelerator.NameProp + Environment.NewLine;
				}
			}
		}
    }
}
