using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RaltaRen
{
    /// <summary>
    /// Summary description for ZwFrmLongStringEdit: multi-line text such as a macro or a long description.
    /// </summary>
    public class ZwFrmLongStringEdit : System.Windows.Forms.Form
    {
        public string m_sLongString				= "";
		protected System.Windows.Forms.TextBox textBox;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public ZwFrmLongStringEdit(string sLongString)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_sLongString   = sLongString;
			textBox.Text = sLongString;

			btnOK.Text		= DbResourceUtil.GetString("ID_DLG0002");
			btnCancel.Text  = DbResourceUtil.GetString("ID_DLG0003");
		}

		/// OK is used to close the dialog with a return code of DialogResult.Yes
		protected virtual void btnOK_Click(object sender, System.EventArgs e)
		{
			m_sLongString = textBox.Text;

			this.DialogResult = DialogResult.Yes;
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.No;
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
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.AcceptsReturn = true;
			this.textBox.Location = new System.Drawing.Point(12, 12);
			this.textBox.Multiline = true;
			this.textBox.Name = "textBox";
			this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox.Size = new System.Drawing.Size(303, 112);
			this.textBox.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(112, 134);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(92, 28);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(223, 134);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(92, 28);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// ZwFrmLongStringEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(327, 174);
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.textBox);
			this.Name = "ZwFrmLongStringEdit";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Long String Editor";
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion
    }
}
