/*
 * Shows a fixed log-in dialog whose OK and Cancel buttons close it with DialogResult OK or Cancel,
 * after which callers read the two public text boxes. Passing true to setHideRememberFields shows
 * the remember-me box and, when the saved Remeber setting is on, fills both boxes from the
 * application settings. OK then writes the box's state back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VeldeRex.Properties;

namespace VeldeRex
{
	/// <summary>
	/// Asks for a screen name and password: at the program's start, and as the manager check
	/// before a customer product is deleted.
	/// </summary>
	public class LogIn : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblScreenName;
		private System.Windows.Forms.Label lblPassword;
		/// <summary>
		/// Public so callers read the entries after ShowDialog returns.
		/// </summary>
		public System.Windows.Forms.TextBox txtScreenName;
		public System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.CheckBox chkRemember;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		public LogIn()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the remember-me check box only when true; hidden, the form neither fills in nor
		/// saves a remembered name and password.
		/// </summary>
		public void setHideRememberFields(bool showRememberFields)
		{
			chkRemember.Visible = showRememberFields;
			if (showRememberFields && Settings.Default.Remeber)
			{
				txtScreenName.Text = Settings.Default.UserName;
				txtPassword.Text = Settings.Default.Password;
				chkRemember.Checked = true;
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Visibility records the caller's choice, so a dialog opened with false never changes
			// the stored settings.
			if (chkRemember.Visible)
			{
				Settings.Default.Remeber = chkRemember.Checked;
				Settings.Default.UserName = chkRemember.Checked ? txtScreenName.Text : "";
				Settings.Default.Password = chkRemember.Checked ? txtPassword.Text : "";
				Settings.Default.Save();
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblScreenName = new System.Windows.Forms.Label();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtScreenName = new System.Windows.Forms.TextBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.chkRemember = new System.Windows.Forms.CheckBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblScreenName
			// 
			this.lblScreenName.Location = new System.Drawing.Point(12, 15);
			this.lblScreenName.Name = "lblScreenName";
			this.lblScreenName.Size = new System.Drawing.Size(80, 20);
			this.lblScreenName.Text = "Screen Name";
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(12, 43);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(80, 20);
			this.lblPassword.Text = "Password";
			// 
			// txtScreenName
			// 
			this.txtScreenName.Location = new System.Drawing.Point(98, 12);
			this.txtScreenName.Name = "txtScreenName";
			this.txtScreenName.Size = new System.Drawing.Size(170, 20);
			this.txtScreenName.TabIndex = 0;
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(98, 40);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(170, 20);
			this.txtPassword.TabIndex = 1;
			// 
			// chkRemember
			// 
			this.chkRemember.Location = new System.Drawing.Point(98, 66);
			this.chkRemember.Name = "chkRemember";
			this.chkRemember.Size = new System.Drawing.Size(170, 20);
			this.chkRemember.TabIndex = 2;
			this.chkRemember.Text = "Remember me";
			this.chkRemember.Visible = false;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(112, 94);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(193, 94);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// LogIn
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(284, 129);
			this.Controls.Add(this.lblScreenName);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.txtScreenName);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.chkRemember);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LogIn";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Log In";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
