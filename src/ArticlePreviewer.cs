/*
 * Lists the knowledge base's topic subjects, loads the chosen topic's body on each selection, and
 * can mail that body as HTML to the customer set through SetActiveCustomer. The constructor fills
 * lstTopics.Items and _topicIDs in the same loop, so position i in both is the same topic, and
 * every lookup between subjects and IDs relies on that. A selection sets _topicID, which
 * GetTopicID returns and the e-mail button sends, and a completed send records the address.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Net.Mail;
using System.Windows.Forms;
using DorraTecDLL.Business;

namespace VeldeRex
{
	/// <summary>
	/// Lists the knowledge base's articles, shows the chosen one and can e-mail it to the active
	/// customer. OK hands the chosen article back to the note form.
	/// </summary>
	public class ArticlePreviewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lstTopics;
		private System.Windows.Forms.TextBox txtBody;
		private System.Windows.Forms.Button btnEmail;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private Customer _activeCustomer;
		/// <summary>
		/// Runs alongside lstTopics.Items: the ID at position i belongs to the subject at position
		/// i.
		/// </summary>
		private List<int> _topicIDs;
		private int _topicID;
		private string _emailedAddress;

		public ArticlePreviewer()
		{
			InitializeComponent();
			_topicIDs = new List<int>();
			_topicID = -1;
			_emailedAddress = "";
			LoadTopics();
		}

		public void SetActiveCustomer(Customer activeCustomer)
		{
			_activeCustomer = activeCustomer;
		}

		public void SetActiveTopicID(int topicID)
		{
			// An unknown ID gives -1, which clears the selection; a changed SelectedIndex raises
			// lstTopics_SelectedIndexChanged, which updates _topicID and the shown body.
			lstTopics.SelectedIndex = _topicIDs.IndexOf(topicID);
		}

		/// <summary>
		/// The chosen article's topic_id, or -1 when none is chosen.
		/// </summary>
		public int GetTopicID()
		{
			return _topicID;
		}

		public int GetTopicIDBySubject(string subject)
		{
			int index = lstTopics.Items.IndexOf(subject);
			// Items.IndexOf finds the exact subject, the first if two are equal, and the same
			// position in _topicIDs gives its ID.
			return index >= 0 ? _topicIDs[index] : -1;
		}

		public string GetTopicSubject(int topicID)
		{
			int index = _topicIDs.IndexOf(topicID);
			return index >= 0 ? lstTopics.Items[index].ToString() : "";
		}

		/// <summary>
		/// The address the article was e-mailed to; empty when it was not sent.
		/// </summary>
		public string GetEmailedAddress()
		{
			return _emailedAddress;
		}

		private void LoadTopics()
		{
			OdbcConnection connection = new OdbcConnection(new Globals().getKBConnectionString());
			connection.Open();
			// Sorting by subject keeps both lists aligned because each row adds its ID and its
			// subject in the same loop pass.
			OdbcCommand command = new OdbcCommand("SELECT topic_id, subject FROM topics ORDER BY subject", connection);
			OdbcDataReader knowledgeBase = command.ExecuteReader();
			while (knowledgeBase.Read())
			{
				_topicIDs.Add(Convert.ToInt32(knowledgeBase[0]));
				lstTopics.Items.Add(knowledgeBase[1].ToString());
			}
			knowledgeBase.Close();
			connection.Close();
		}

		private void lstTopics_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			_topicID = lstTopics.SelectedIndex >= 0 ? _topicIDs[lstTopics.SelectedIndex] : -1;
			txtBody.Text = "";
			OdbcConnection connection = new OdbcConnection(new Globals().getKBConnectionString());
			connection.Open();
			OdbcCommand command = new OdbcCommand("SELECT body FROM topics WHERE topic_id = ?", connection);
			// ODBC binds ? markers by position, so the parameter name does not select the marker.
			command.Parameters.AddWithValue("@topic_id", _topicID);
			object body = command.ExecuteScalar();
			// ExecuteScalar returns null when no row matches, as for -1 with nothing selected,
			// which leaves the body cleared.
			if (body != null) txtBody.Text = body.ToString();
			connection.Close();
		}

		/// <summary>
		/// Sends the shown article to the active customer; a customer with no e-mail address or
		/// no chosen article sends nothing.
		/// </summary>
		private void btnEmail_Click(object sender, System.EventArgs e)
		{
			if (_activeCustomer.getEmail() != "" && _topicID != -1)
			{
				MailMessage thisemail = new MailMessage("programmers@company.example", _activeCustomer.getEmail());
				thisemail.Subject = "Response: " + GetTopicSubject(_topicID);
				thisemail.Body = txtBody.Text;
				thisemail.IsBodyHtml = true;
				new SmtpClient().Send(thisemail);
				// Set only after Send returns, so a send that throws leaves the earlier address in
				// place.
				_emailedAddress = _activeCustomer.getEmail();
				MessageBox.Show("Email sent successfully");
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lstTopics = new System.Windows.Forms.ListBox();
			this.txtBody = new System.Windows.Forms.TextBox();
			this.btnEmail = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lstTopics
			// 
			this.lstTopics.Location = new System.Drawing.Point(8, 8);
			this.lstTopics.Name = "lstTopics";
			this.lstTopics.Size = new System.Drawing.Size(200, 342);
			this.lstTopics.TabIndex = 0;
			this.lstTopics.SelectedIndexChanged += new System.EventHandler(this.lstTopics_SelectedIndexChanged);
			// 
			// txtBody
			// 
			this.txtBody.BackColor = System.Drawing.Color.White;
			this.txtBody.Location = new System.Drawing.Point(216, 8);
			this.txtBody.Multiline = true;
			this.txtBody.Name = "txtBody";
			this.txtBody.ReadOnly = true;
			this.txtBody.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtBody.Size = new System.Drawing.Size(400, 342);
			this.txtBody.TabIndex = 1;
			// 
			// btnEmail
			// 
			this.btnEmail.Location = new System.Drawing.Point(8, 360);
			this.btnEmail.Name = "btnEmail";
			this.btnEmail.Size = new System.Drawing.Size(120, 23);
			this.btnEmail.TabIndex = 2;
			this.btnEmail.Text = "Email this article";
			this.btnEmail.Click += new System.EventHandler(this.btnEmail_Click);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(460, 360);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "Ok";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(541, 360);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// ArticlePreviewer
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(624, 391);
			this.Controls.Add(this.lstTopics);
			this.Controls.Add(this.txtBody);
			this.Controls.Add(this.btnEmail);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ArticlePreviewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Article Previewer";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
