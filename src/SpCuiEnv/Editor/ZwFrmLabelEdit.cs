/*
 * A dialog that shows a display name and lets the user edit a comma-separated label list. The
 * constructor fills the controls and the localized captions. The text box handlers block typed
 * commas and Enter and keep a trailing comma in the text. OK turns the text into a normalized list
 * in m_sLabel and returns Yes. Cancel returns No and leaves m_sLabel as it was passed in.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace RaltaRen
{
    /// <summary>
    /// Summary description for ZwFrmLabelEdit.
    /// </summary>
    public class ZwFrmLabelEdit : System.Windows.Forms.Form
    {
        /// <summary>
        /// The caller reads this result: it holds the incoming label until OK replaces it with the
        /// normalized list.
        /// </summary>
        public string m_sLabel				= "";
		private System.Windows.Forms.TextBox textBox;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelLabel;
		private System.Windows.Forms.Label labelDisplayName;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public ZwFrmLabelEdit(string sDisplayName, string sLabel)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			labelDisplayName.Text = sDisplayName;
			m_sLabel   = sLabel;
			textBox.Text = sLabel; 

			this.Text		= DbResourceUtil.GetString("ID_DLG0012");
			labelName.Text	= DbResourceUtil.GetString("ID_DLG0013");
			labelLabel.Text = DbResourceUtil.GetString("ID_DLG0014");
			btnOK.Text		= DbResourceUtil.GetString("ID_DLG0002");
			btnCancel.Text  = DbResourceUtil.GetString("ID_DLG0003");

		}

		/// OK is used to close the dialog with a return code of DialogResult.Yes
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			m_sLabel = "";
			char[] charSeparator = { ',' };
			// Example: the text "a, b ,a,," splits into "a", " b " and "a". Trimming and the
			// duplicate check build "a, b, ", and removing the trailing separator gives "a, b".
			string[] tags = textBox.Text.Split(charSeparator, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < tags.Length; i++)
			{
				string sTag = tags.ElementAt(i);
				sTag = sTag.Trim();
				if (!string.IsNullOrEmpty(sTag))
				{
					if (!string.IsNullOrEmpty(m_sLabel))
					{
						string[] c = { ", " };
						// Duplicates are found by splitting the list built so far on the same ", "
						// it is joined with, so the comparison is exact and case-sensitive.
						var dels = m_sLabel.Split(c, StringSplitOptions.RemoveEmptyEntries);
						if (dels.Contains(sTag))
							continue;
					}
					m_sLabel += sTag;
					m_sLabel += ", ";
				}
			}

			// On empty input no tag survives, and this check keeps Remove from getting a negative
			// count.
			if (m_sLabel.Length >= ", ".Length)
				m_sLabel = m_sLabel.Remove(m_sLabel.Length - ", ".Length);

			this.DialogResult = DialogResult.Yes;
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.No;
		}

		private void textBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Marking these keys handled means a typed comma or Enter never reaches the text.
			if (e.KeyChar == ',' || e.KeyChar == '\r')
				e.Handled = true;
		}
		private void textBox_TextChanged(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(textBox.Text))
			{
				// Appending the comma raises this handler again, which then stops because the text
				// ends with a comma. The caret is placed before that comma so typing continues
				// ahead of it.
				if (textBox.Text.ElementAt(textBox.Text.Length - 1) != ',')
				{
					textBox.Text += ",";
					textBox.Select(textBox.Text.Length - 1, 0);
				}
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBox = new System.Windows.Forms.TextBox();
			this.labelName = new System.Windows.Forms.Label();
			this.labelLabel = new System.Windows.Forms.Label();
			this.labelDisplayName = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.Location = new System.Drawing.Point(59, 36);
			this.textBox.Multiline = true;
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(256, 88);
			this.textBox.TabIndex = 0;
			this.textBox.TextChanged += new System.EventHandler( this.textBox_TextChanged);
			this.textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.textBox_KeyPress);
			// 
			// labelName
			// 
			this.labelName.AutoSize = true;
			this.labelName.Location = new System.Drawing.Point(9, 13);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(35, 12);
			this.labelName.TabIndex = 1;
			this.labelName.Text = "Name:";
			// 
			// labelLabel
			// 
			this.labelLabel.AutoSize = true;
			this.labelLabel.Location = new System.Drawing.Point(9, 36);
			this.labelLabel.Name = "labelLabel";
			this.labelLabel.Size = new System.Drawing.Size(41, 12);
			this.labelLabel.TabIndex = 2;
			this.labelLabel.Text = "Label:";
			// 
			// labelDisplayName
			// 
			this.labelDisplayName.AutoSize = true;
			this.labelDisplayName.Location = new System.Drawing.Point(57, 13);
			this.labelDisplayName.Name = "labelDisplayName";
			this.labelDisplayName.Size = new System.Drawing.Size(41, 12);
			this.labelDisplayName.TabIndex = 3;
			this.labelDisplayName.Text = "Label:";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(112, 134);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(92, 28);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(223, 134);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(92, 28);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// ZwFrmLabelEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(327, 199);
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.labelDisplayName);
			this.Controls.Add(this.labelLabel);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBox);
			this.MinimumSize = new System.Drawing.Size(343, 215);
			this.Name = "ZwFrmLabelEdit";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Label Editor";
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion
    }
}
