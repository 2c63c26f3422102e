using System;
using System.Windows.Forms;

namespace RaltaRen
{
    /// <summary>
    /// Summary description for ZwFrmAliasEdit: one alias per line.
    /// </summary>
    public class ZwFrmAliasEdit : ZwFrmLongStringEdit
    {
        public string m_sAlias				= "";

		public ZwFrmAliasEdit(string sAlias)
			: base(sAlias == null ? "" : sAlias.Replace(", ", Environment.NewLine))
		{
			m_sAlias   = sAlias;
			this.Name = "ZwFrmAliasEdit";
			this.Text = "Alias Editor";
		}

		/// OK is used to close the dialog with a return code of DialogResult.Yes
		protected override void btnOK_Click(object sender, System.EventArgs e)
		{
			m_sAlias = "";
			foreach (string sLine in textBox.Lines)
			{
				string sAlias = sLine.Trim();
				if (!string.IsNullOrEmpty(sAlias))
				{
					if (!string.IsNullOrEmpty(m_sAlias))
						m_sAlias += ", ";
					m_sAlias += sAlias;
				}
			}

			this.DialogResult = DialogResult.Yes;
		}
    }
}
