/*
 * A dialog for entering or reviewing a customer note: subject, comments, priority, status and note
 * type, plus an execution date for some types and an assigned user and group for "Task" notes. The
 * constructors build the controls and load the note types; the CRM constructor also loads the
 * active customer's products. On Load, article subjects come from a knowledge-base ODBC source,
 * and the user and group lists fill pairs of combos: hidden ones holding IDs and visible ones
 * holding names, kept at the same index by the SelectedIndexChanged handlers. Callers fill and
 * read the form through the get/set methods, can load a stored note with SetNoteID, and toggle
 * groups of controls with ShowButtons. The article buttons can email a knowledge-base article to
 * the customer and record that in ArticleEmailed and emailedAddress.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Net.Mail;

using DorraTecDLL.Data;
using DorraTecDLL.Business;
using DorraTecDLL.Business.Lists;

namespace VeldeRex
{
	/// <summary>
	/// Summary description for NoteFrm.
	/// </summary>
	public class NoteFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set only by the CRM constructor; with the parameterless constructor it stays null.
		/// </summary>
		Customer _activeCustomer; //THE CUSTOMER ACTIVE MEANING THE WINDOW IS OPENED FOR. (IF THE WINDOW IS OPENED IN CUSTOMERS TAB)
		/// <summary>
		/// Filled by LoadNoteTypes. setNoteType and cmbNoteType_SelectedIndexChanged pair entry i
		/// of this list with item i of cmbNoteType, so the list and the combo's bound table must be
		/// in the same order.
		/// </summary>
		NoteTypes _noteTypes; //LIST OF NOTE TYPES.
		private System.Windows.Forms.TextBox txtNote;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtSubject;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Label lblNoteDetails;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cmbPriority;
		private System.Windows.Forms.TextBox txtHistory;
		private System.Windows.Forms.Label lblHistory;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cmbStatus;
		private System.Windows.Forms.Button btnEmailArticle;
		private System.Windows.Forms.ComboBox cmbProducts;
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Label lblArticle;
		private System.Windows.Forms.ComboBox cmbArticles;
		private System.Windows.Forms.Button btnPreview;
		private System.Windows.Forms.Button btnFindArticle;
        /// <summary>
        /// Set to true after a successful send in btnEmailArticle_Click, or when the article
        /// previewer returns OK with a topic; emailedAddress holds the address from that same step.
        /// </summary>
        public bool ArticleEmailed;
        public string emailedAddress;
		private System.Windows.Forms.Label lblNoteType;
		private System.Windows.Forms.ComboBox cmbNoteType;
		private System.Windows.Forms.DateTimePicker dtpExecutionDate;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.Label lblCustomer;
		private System.Windows.Forms.TextBox txtCustomer;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.ComboBox cmbAssignTo;
		private System.Windows.Forms.Label lblAvailableFor;
		private System.Windows.Forms.Label lblAssignTo;
		private System.Windows.Forms.ComboBox cmbAvailableFor;
		/// <summary>
		/// These hidden combos hold the raw IDs and sit under the visible name combos. GetUsers and
		/// GetGroups add to each pair in the same row order, so index i of an ID combo and index i
		/// of its name combo refer to the same record.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbAssignToID;
		private System.Windows.Forms.ComboBox cmbAvailableForID;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Simple constructor.
		/// </summary>
		public NoteFrm()
		{
			// This must run before LoadNoteTypes, which binds data to cmbNoteType.
			InitializeComponent();
            ArticleEmailed = false;
			LoadNoteTypes();
		}
		/// <summary>
		/// CRM constructor.
		/// Determines Window size according to customer notes feature.
		/// </summary>
		/// <param name="review">Do we show customer notes?</param>
		/// <param name="activeCustomer">Currently active customer (if any)</param>
		public NoteFrm(bool review, Customer activeCustomer)
		{
			InitializeComponent();
			// The Ok and Cancel buttons are anchored bottom-right, so they move with the new
			// height. 543 leaves room for the history box, and 350 ends the form just below the
			// comments box.
			txtHistory.Visible = review;
			lblHistory.Visible = review;
			if(review)this.Height = 543;
			else this.Height = 350;
			
			_activeCustomer = activeCustomer;
            ArticleEmailed = false;
			LoadNoteTypes();
			// GetCustomerProducts reads the _activeCustomer field rather than its argument, so the
			// field has to be assigned first.
			GetCustomerProducts(_activeCustomer);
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
            this.txtNote = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblNoteDetails = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbPriority = new System.Windows.Forms.ComboBox();
            this.txtHistory = new System.Windows.Forms.TextBox();
            this.lblHistory = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbStatus = new System.Windows.Forms.ComboBox();
            this.btnEmailArticle = new System.Windows.Forms.Button();
            this.cmbProducts = new System.Windows.Forms.ComboBox();
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblArticle = new System.Windows.Forms.Label();
            this.cmbArticles = new System.Windows.Forms.ComboBox();
            this.btnPreview = new System.Windows.Forms.Button();
            this.btnFindArticle = new System.Windows.Forms.Button();
            this.lblNoteType = new System.Windows.Forms.Label();
            this.cmbNoteType = new System.Windows.Forms.ComboBox();
            this.dtpExecutionDate = new System.Windows.Forms.DateTimePicker();
            this.lblDate = new System.Windows.Forms.Label();
            this.lblCustomer = new System.Windows.Forms.Label();
            this.txtCustomer = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.cmbAssignTo = new System.Windows.Forms.ComboBox();
            this.lblAvailableFor = new System.Windows.Forms.Label();
            this.lblAssignTo = new System.Windows.Forms.Label();
            this.cmbAvailableFor = new System.Windows.Forms.ComboBox();
            this.cmbAssignToID = new System.Windows.Forms.ComboBox();
            this.cmbAvailableForID = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // txtNote
            // 
            this.txtNote.Location = new System.Drawing.Point(8, 187);
            this.txtNote.Multiline = true;
            this.txtNote.Name = "txtNote";
            this.txtNote.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtNote.Size = new System.Drawing.Size(456, 120);
            this.txtNote.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(307, 476);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(78, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Ok";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(387, 476);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // txtSubject
            // 
            this.txtSubject.Location = new System.Drawing.Point(8, 24);
            this.txtSubject.MaxLength = 100;
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(456, 20);
            this.txtSubject.TabIndex = 3;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(8, 8);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(104, 16);
            this.lblStatus.TabIndex = 4;
            this.lblStatus.Text = "Subject/Description";
            // 
            // lblNoteDetails
            // 
            this.lblNoteDetails.Location = new System.Drawing.Point(8, 168);
            this.lblNoteDetails.Name = "lblNoteDetails";
            this.lblNoteDetails.Size = new System.Drawing.Size(100, 16);
            this.lblNoteDetails.TabIndex = 5;
            this.lblNoteDetails.Text = "Comments";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "Priority";
            // 
            // cmbPriority
            // 
            this.cmbPriority.Items.AddRange(new Object[] {
            "Normal",
            "URGENT",
            "Critical",
            "Important",
            "NA",
            "Completed"});
            this.cmbPriority.Location = new System.Drawing.Point(64, 48);
            this.cmbPriority.Name = "cmbPriority";
            this.cmbPriority.Size = new System.Drawing.Size(121, 21);
            this.cmbPriority.TabIndex = 7;
            this.cmbPriority.Text = "Normal";
            // 
            // txtHistory
            // 
            this.txtHistory.BackColor = System.Drawing.Color.White;
            this.txtHistory.Location = new System.Drawing.Point(8, 329);
            this.txtHistory.Multiline = true;
            this.txtHistory.Name = "txtHistory";
            this.txtHistory.ReadOnly = true;
            this.txtHistory.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtHistory.Size = new System.Drawing.Size(456, 126);
            this.txtHistory.TabIndex = 8;
            // 
            // lblHistory
            // 
            this.lblHistory.Location = new System.Drawing.Point(5, 310);
            this.lblHistory.Name = "lblHistory";
            this.lblHistory.Size = new System.Drawing.Size(192, 16);
            this.lblHistory.TabIndex = 9;
            this.lblHistory.Text = "History";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(201, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 16);
            this.label1.TabIndex = 10;
            this.label1.Text = "Status";
            // 
            // cmbStatus
            // 
            this.cmbStatus.Items.AddRange(new Object[] {
            "Open",
            "Closed",
            "Pending",
            "Waiting Reply"});
            this.cmbStatus.Location = new System.Drawing.Point(248, 48);
            this.cmbStatus.Name = "cmbStatus";
            this.cmbStatus.Size = new System.Drawing.Size(216, 21);
            this.cmbStatus.TabIndex = 11;
            this.cmbStatus.Text = "Open";
            // 
            // btnEmailArticle
            // 
            this.btnEmailArticle.Location = new System.Drawing.Point(342, 158);
            this.btnEmailArticle.Name = "btnEmailArticle";
            this.btnEmailArticle.Size = new System.Drawing.Size(121, 23);
            this.btnEmailArticle.TabIndex = 12;
            this.btnEmailArticle.Text = "Email this article";
            this.btnEmailArticle.Click += new System.EventHandler(this.btnEmailArticle_Click);
            // 
            // cmbProducts
            // 
            this.cmbProducts.Location = new System.Drawing.Point(64, 72);
            this.cmbProducts.Name = "cmbProducts";
            this.cmbProducts.Size = new System.Drawing.Size(121, 21);
            this.cmbProducts.TabIndex = 13;
            this.cmbProducts.SelectedIndexChanged += new System.EventHandler(this.cmbProducts_SelectedIndexChanged);
            // 
            // lblProduct
            // 
            this.lblProduct.Location = new System.Drawing.Point(9, 76);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(48, 16);
            this.lblProduct.TabIndex = 14;
            this.lblProduct.Text = "Product";
            // 
            // lblArticle
            // 
            this.lblArticle.Location = new System.Drawing.Point(202, 75);
            this.lblArticle.Name = "lblArticle";
            this.lblArticle.Size = new System.Drawing.Size(40, 16);
            this.lblArticle.TabIndex = 15;
            this.lblArticle.Text = "Article";
            // 
            // cmbArticles
            // 
            this.cmbArticles.Location = new System.Drawing.Point(248, 72);
            this.cmbArticles.Name = "cmbArticles";
            this.cmbArticles.Size = new System.Drawing.Size(216, 21);
            this.cmbArticles.TabIndex = 16;
            this.cmbArticles.Text = "Select an Article";
            // 
            // btnPreview
            // 
            this.btnPreview.Location = new System.Drawing.Point(248, 158);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(88, 23);
            this.btnPreview.TabIndex = 17;
            this.btnPreview.Text = "Preview";
            this.btnPreview.Visible = false;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // btnFindArticle
            // 
            this.btnFindArticle.Location = new System.Drawing.Point(167, 158);
            this.btnFindArticle.Name = "btnFindArticle";
            this.btnFindArticle.Size = new System.Drawing.Size(75, 23);
            this.btnFindArticle.TabIndex = 18;
            this.btnFindArticle.Text = "Find Article";
            this.btnFindArticle.UseVisualStyleBackColor = true;
            this.btnFindArticle.Click += new System.EventHandler(this.btnFindArticle_Click);
            // 
            // lblNoteType
            // 
            this.lblNoteType.Location = new System.Drawing.Point(9, 100);
            this.lblNoteType.Name = "lblNoteType";
            this.lblNoteType.Size = new System.Drawing.Size(57, 17);
            this.lblNoteType.TabIndex = 19;
            this.lblNoteType.Text = "Note Type";
            // 
            // cmbNoteType
            // 
            this.cmbNoteType.Location = new System.Drawing.Point(64, 96);
            this.cmbNoteType.Name = "cmbNoteType";
            this.cmbNoteType.Size = new System.Drawing.Size(121, 21);
            this.cmbNoteType.TabIndex = 20;
            this.cmbNoteType.Text = "Select a Type";
            this.cmbNoteType.SelectedIndexChanged += new System.EventHandler(this.cmbNoteType_SelectedIndexChanged);
            // 
            // dtpExecutionDate
            // 
            this.dtpExecutionDate.Location = new System.Drawing.Point(249, 96);
            this.dtpExecutionDate.Name = "dtpExecutionDate";
            this.dtpExecutionDate.Size = new System.Drawing.Size(215, 20);
            this.dtpExecutionDate.TabIndex = 21;
            this.dtpExecutionDate.Value = System.DateTime.Today;
            this.dtpExecutionDate.Visible = false;
            // 
            // lblDate
            // 
            this.lblDate.Location = new System.Drawing.Point(202, 100);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(40, 16);
            this.lblDate.TabIndex = 22;
            this.lblDate.Text = "Date";
            this.lblDate.Visible = false;
            // 
            // lblCustomer
            // 
            this.lblCustomer.AutoSize = true;
            this.lblCustomer.Location = new System.Drawing.Point(150, 8);
            this.lblCustomer.Name = "lblCustomer";
            this.lblCustomer.Size = new System.Drawing.Size(51, 13);
            this.lblCustomer.TabIndex = 23;
            this.lblCustomer.Text = "Customer";
            this.lblCustomer.Visible = false;
            // 
            // txtCustomer
            // 
            this.txtCustomer.Location = new System.Drawing.Point(204, 1);
            this.txtCustomer.Name = "txtCustomer";
            this.txtCustomer.Size = new System.Drawing.Size(260, 20);
            this.txtCustomer.TabIndex = 24;
            this.txtCustomer.Visible = false;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(389, 476);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 25;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Visible = false;
            // 
            // cmbAssignTo
            // 
            this.cmbAssignTo.Location = new System.Drawing.Point(64, 123);
            this.cmbAssignTo.Name = "cmbAssignTo";
            this.cmbAssignTo.Size = new System.Drawing.Size(121, 21);
            this.cmbAssignTo.TabIndex = 26;
            this.cmbAssignTo.Text = "Select a User";
            this.cmbAssignTo.Visible = false;
            this.cmbAssignTo.SelectedIndexChanged += new System.EventHandler(this.cmbAssignTo_SelectedIndexChanged);
            // 
            // lblAvailableFor
            // 
            this.lblAvailableFor.Location = new System.Drawing.Point(202, 126);
            this.lblAvailableFor.Name = "lblAvailableFor";
            this.lblAvailableFor.Size = new System.Drawing.Size(51, 29);
            this.lblAvailableFor.TabIndex = 27;
            this.lblAvailableFor.Text = "Available For:";
            this.lblAvailableFor.Visible = false;
            // 
            // lblAssignTo
            // 
            this.lblAssignTo.Location = new System.Drawing.Point(9, 123);
            this.lblAssignTo.Name = "lblAssignTo";
            this.lblAssignTo.Size = new System.Drawing.Size(51, 29);
            this.lblAssignTo.TabIndex = 28;
            this.lblAssignTo.Text = "Assign To:";
            this.lblAssignTo.Visible = false;
            // 
            // cmbAvailableFor
            // 
            this.cmbAvailableFor.Location = new System.Drawing.Point(259, 123);
            this.cmbAvailableFor.Name = "cmbAvailableFor";
            this.cmbAvailableFor.Size = new System.Drawing.Size(204, 21);
            this.cmbAvailableFor.TabIndex = 29;
            this.cmbAvailableFor.Text = "Select a Group";
            this.cmbAvailableFor.Visible = false;
            this.cmbAvailableFor.SelectedIndexChanged += new System.EventHandler(this.cmbAvailableFor_SelectedIndexChanged);
            // 
            // cmbAssignToID
            // 
            this.cmbAssignToID.Location = new System.Drawing.Point(64, 123);
            this.cmbAssignToID.Name = "cmbAssignToID";
            this.cmbAssignToID.Size = new System.Drawing.Size(121, 21);
            this.cmbAssignToID.TabIndex = 30;
            this.cmbAssignToID.Text = "Select a User";
            this.cmbAssignToID.Visible = false;
            this.cmbAssignToID.SelectedIndexChanged += new System.EventHandler(this.cmbAssignToID_SelectedIndexChanged);
            // 
            // cmbAvailableForID
            // 
            this.cmbAvailableForID.Location = new System.Drawing.Point(259, 123);
            this.cmbAvailableForID.Name = "cmbAvailableForID";
            this.cmbAvailableForID.Size = new System.Drawing.Size(204, 21);
            this.cmbAvailableForID.TabIndex = 31;
            this.cmbAvailableForID.Text = "Select a Group";
            this.cmbAvailableForID.Visible = false;
            this.cmbAvailableForID.SelectedIndexChanged += new System.EventHandler(this.cmbAvailableForID_SelectedIndexChanged);
            // 
            // NoteFrm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(477, 511);
            this.Controls.Add(this.cmbAvailableForID);
            this.Controls.Add(this.cmbAssignToID);
            this.Controls.Add(this.cmbAvailableFor);
            this.Controls.Add(this.lblAssignTo);
            this.Controls.Add(this.lblAvailableFor);
            this.Controls.Add(this.cmbAssignTo);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtCustomer);
            this.Controls.Add(this.lblCustomer);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.dtpExecutionDate);
            this.Controls.Add(this.cmbNoteType);
            this.Controls.Add(this.lblNoteType);
            this.Controls.Add(this.btnFindArticle);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.cmbArticles);
            this.Controls.Add(this.lblArticle);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.cmbProducts);
            this.Controls.Add(this.btnEmailArticle);
            this.Controls.Add(this.cmbStatus);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblHistory);
            this.Controls.Add(this.txtHistory);
            this.Controls.Add(this.txtSubject);
            this.Controls.Add(this.txtNote);
            this.Controls.Add(this.cmbPriority);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblNoteDetails);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NoteFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Customer Notes";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.NoteFrm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

		#region get's & set's
		/// <summary>
		/// Gets Note message.
		/// </summary>
		/// <returns>Note</returns>
		public string getNote(){
			return txtNote.Text;
		}
		/// <summary>
		/// Sets Note message.
		/// </summary>
		/// <param name="note">Note to be used.</param>
		public void setNote(string note){
			txtNote.Text = note;
		}

		/// <summary>
		/// Gets the Type if the note.
		/// </summary>
		/// <returns>Type ID</returns>
		public int getNoteType(){
			// SelectedValue is the ID column because ValueMember is "ID". It is null when nothing
			// is selected, and ToString on it then throws.
			return int.Parse(cmbNoteType.SelectedValue.ToString());
		}
		/// <summary>
		/// Sets Note Type.
		/// </summary>
		/// <param name="noteTypeID">ID of Type to be used.</param>
		public void setNoteType(int noteTypeID){
			// This is a linear search by ID that selects the matching index. For list IDs [4, 7,
			// 9] and noteTypeID 7, index 1 is selected. If no ID matches, the selection stays as
			// it was.
			int total = _noteTypes.Length();
			for(int i = 0;i < total;i++){
				if(_noteTypes.GetNoteTypeByIndex(i).GetID() == noteTypeID){
					cmbNoteType.SelectedIndex = i;
					break;
				}
			}
		}

		/// <summary>
		/// Sets Note history.
		/// </summary>
		/// <param name="history">History to be used.</param>
		public void setHistory(string history){
			txtHistory.Text = history;
		}
		/// <summary>
		/// Gets Note history.
		/// </summary>
		/// <returns>History</returns>
		public string getHistory(){
			return txtHistory.Text;
		}

		/// <summary>
		/// Gets Note subject.
		/// </summary>
		/// <returns></returns>
		public string getSubject(){
			return txtSubject.Text;
		}
		/// <summary>
		/// Sets Note subject.
		/// </summary>
		/// <param name="subject">Subject to be used.</param>
		public void setSubject(string subject){
			txtSubject.Text = subject;
		}

		/// <summary>
		/// Gets ID of user assigned to this note.
		/// </summary>
		/// <returns>ID</returns>
		public int getAssignTo(){
            // The placeholder text means no user has been chosen and maps to -1. Any other text is
            // parsed as an int, so non-numeric text throws FormatException.
            if (cmbAssignToID.Text == "Select a User")
            {
                return -1;
            }
            return Int32.Parse(cmbAssignToID.Text);
		}
		/// <summary>
		/// Sets ID of user assigned to this note.
		/// </summary>
		/// <param name="AssignTo">ID of user.</param>
		public void setAssignTo(int AssignTo){
			// The ID is written as text. setAssignTo(-1) gives "-1", which getAssignTo parses back
			// to -1.
			cmbAssignToID.Text = AssignTo.ToString();
		}

		/// <summary>
		/// Gets ID of user/group this note is available for.
		/// </summary>
		/// <returns>ID</returns>
		public int getAvailableFor(){
            // This works like getAssignTo, with "Select a Group" as the placeholder.
            if (cmbAvailableForID.Text == "Select a Group")
            {
                return -1;
            }
            return Int32.Parse(cmbAvailableForID.Text);
		}
		/// <summary>
		/// Sets ID of user/group this note is available for.
		/// </summary>
		/// <param name="AvailableFor">ID of user/group.</param>
		public void setAvailableFor(int AvailableFor){
			cmbAvailableForID.Text = AvailableFor.ToString();
		}

		/// <summary>
		/// Sets Note priority.
		/// </summary>
		/// <param name="priority"></param>
		public void setPriority(int priority){
			// The value is an index into the item list: 0 Normal, 1 URGENT, 2 Critical, 3
			// Important, 4 NA, 5 Completed. -1 clears the selection, and values below -1 or above
			// 5 throw ArgumentOutOfRangeException.
			cmbPriority.SelectedIndex = priority;
		}
		/// <summary>
		/// Gets Note priority.
		/// </summary>
		/// <returns></returns>
		public int getPriority(){
			return cmbPriority.SelectedIndex;
		}

		/// <summary>
		/// Sets Note status.
		/// </summary>
		/// <param name="status"></param>
		public void setStatus(int status){
			// The value is an index into the item list: 0 Open, 1 Closed, 2 Pending, 3 Waiting
			// Reply.
			cmbStatus.SelectedIndex = status;
		}
		/// <summary>
		/// Gets Note status.
		/// </summary>
		/// <returns>Status Index</returns>
		public int getStatus(){
			return cmbStatus.SelectedIndex;
		}

		/// <summary>
		/// Gets Note execution date & time.
		/// </summary>
		/// <returns>Execution date & time</returns>
		public DateTime getExecutionDateTime(){
			// This returns the picker's value even while it is hidden. It starts at today's date.
			return dtpExecutionDate.Value;
		}
		/// <summary>
		/// Sets note execution date.
		/// </summary>
		/// <param name="value">Date & time.</param>
		public void setExecutionDateTime(DateTime value){
			dtpExecutionDate.Value = value;
		}
		/// <summary>
		/// Gets subject of article to be emailed.
		/// </summary>
		/// <returns>Subject.</returns>
		public string getArticleEmailed(){
			// This returns the combo's text, which can be typed freely or still be the placeholder
			// "Select an Article".
			return cmbArticles.Text;
		}
		#endregion

		/// <summary>
		/// Load customer products to be choosen from.
		/// </summary>
		/// <param name="cust">customer.</param>
		private void GetCustomerProducts(Customer cust)
		{
			// Joins the customer's product rows to Item to get each product's ID and description,
			// filtered by the customer's ExID.
			string SQL = @"
                SELECT ItemID, CAST(Descr1 AS VARCHAR(250)) AS Name
                FROM usrCustomerProducts, Item 
                WHERE ProductID = Item.InItemID
                AND ExID = @ExID
                ";
			
			SqlConnection connection = new SqlConnection(Globals.connectionString);
			SqlCommand command = new SqlCommand(SQL,connection);
			// The ExID comes from the _activeCustomer field; the cust argument is not read.
			command.Parameters.AddWithValue("@ExID", _activeCustomer.getInCustomerID());
			SqlDataAdapter productsAdapter = new SqlDataAdapter();
			DataTable productsTable = new DataTable("Products");
			productsAdapter.SelectCommand = command;
            
			// Fill opens the closed connection for the query and closes it again afterwards.
			productsAdapter.Fill(productsTable);
			
			// The combo shows each product's Name and keeps its ItemID as the value.
			cmbProducts.DataSource = productsTable;
			cmbProducts.DisplayMember = "Name";
			cmbProducts.ValueMember = "ItemID";
		}
		/// <summary>
		/// Loads all the note types.
		/// </summary>
		private void LoadNoteTypes(){
			SqlConnection connection = new SqlConnection(Globals.CRM_connectionString);
			// Note types are loaded twice. The NoteTypeDM list supplies each type's flags, such as
			// GetLaterExecution, and the table below, sorted by Name, feeds the combo.
			_noteTypes = (new NoteTypeDM()).LoadNoteTypes(connection);

			string SQL = @"
                SELECT ID, Name
                FROM usrNoteTypes 
                ORDER BY Name
                ";
			
			SqlCommand command = new SqlCommand(SQL,connection);
			SqlDataAdapter noteTypesAdapter = new SqlDataAdapter();
            DataTable noteTypesTable = new DataTable("NoteTypes");
			noteTypesAdapter.SelectCommand = command;
			
			noteTypesAdapter.Fill(noteTypesTable);
			
			cmbNoteType.DataSource = noteTypesTable;
			cmbNoteType.DisplayMember = "Name";
			cmbNoteType.ValueMember = "ID";
		}
		/// <summary>
		/// Reviews email sent to customer.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			ArticlePreviewer articlePreviewer = new ArticlePreviewer();

			string MyConString = new Globals().getKBConnectionString();
			OdbcConnection connection;
			OdbcCommand command = new OdbcCommand();
			connection = new OdbcConnection(MyConString);
			connection.Open();
			command.Connection = connection;
			command.CommandText = "Select body from topics where subject = ?";
			command.Parameters.AddWithValue("@subject", cmbArticles.SelectedItem.ToString());

			OdbcDataReader knowledgeBase;

			knowledgeBase = command.ExecuteReader();
			while (knowledgeBase.Read())
			{
			}
			knowledgeBase.Close();
			connection.Close();

			articlePreviewer.ShowDialog();
		}
		/// <summary>
		/// Refreshes cmbArticles so that article searching from help desk work on the unsaved note.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void NoteFrm_Load(object sender, System.EventArgs e)
		{
			// Any exception here is swallowed. If the knowledge-base connection fails, the user
			// and group lists below are not filled.
			try
			{
				string MyConString = new Globals().getKBConnectionString();
				OdbcConnection connection;
				OdbcCommand command = new OdbcCommand();
				connection = new OdbcConnection(MyConString);
				connection.Open();
				command.Connection = connection;
				command.CommandText = "SELECT subject, topic_id FROM topics";

				OdbcDataReader knowledgeBase;
				knowledgeBase = command.ExecuteReader();
				while (knowledgeBase.Read())
				{
					// Only the subject column (index 0) is added; topic_id is read but not used.
					cmbArticles.Items.Add(knowledgeBase[0]);
				}
				knowledgeBase.Close();
				connection.Close();
				// Both lists are loaded when either ID combo is still empty.
				if (cmbAvailableForID.Items.Count == 0 || cmbAssignToID.Items.Count == 0)
				{
					this.GetUsers();
					this.GetGroups();
				}
				// If an ID combo has no selected item, its text is passed through the getter. For
				// example, untouched text "Select a User" becomes -1 and is written back as "-1",
				// while an ID that was set stays as it is.
				if (cmbAssignToID.SelectedIndex == -1 || cmbAvailableForID.SelectedIndex == -1)
				{
					cmbAssignToID.Text = Convert.ToString(this.getAssignTo());
					cmbAvailableForID.Text = Convert.ToString(this.getAvailableFor());
				}

			}
			catch (System.Exception)
			{
			}
		}

		private void SetAssignedAndAvailable()
		{
			cmbAssignTo.SelectedIndex = cmbAssignToID.SelectedIndex;
			cmbAvailableFor.SelectedIndex = cmbAvailableForID.SelectedIndex;
		}
		/// <summary>
		/// Fires off the email to the customer.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnEmailArticle_Click(object sender, System.EventArgs e)
		{
			// With an empty customer email address, the click does nothing.
			if(_activeCustomer.getEmail() != "")
			{
				// The sender address is fixed; the recipient is the active customer's email
				// address.
				MailMessage thisemail = new MailMessage("programmers@company.example", this._activeCustomer.getEmail());

				string MyConString = new Globals().getKBConnectionString();
				OdbcConnection connection;
				OdbcCommand command = new OdbcCommand();
				connection = new OdbcConnection(MyConString);
				connection.Open();
				command.Connection = connection;
				// The article is matched by the exact text of cmbArticles. The ODBC ? placeholder
				// takes the parameter by position.
				command.CommandText = "Select body, subject from topics where subject = ?";
				command.Parameters.AddWithValue("@subject", cmbArticles.Text);

				OdbcDataReader knowledgeBase;

				knowledgeBase = command.ExecuteReader();
				// If several topics share the subject, the last row read sets the body and the
				// subject. If none match, nothing is sent.
				while (knowledgeBase.Read())
				{
					thisemail.Body = knowledgeBase[0].ToString();
					thisemail.Subject = "Response: " + knowledgeBase[1].ToString();
				}
				knowledgeBase.Close();
				connection.Close();
				if (string.IsNullOrEmpty(thisemail.Subject))
				{
					MessageBox.Show("No article has this subject; nothing was sent.");
					return;
				}
				// The article body is sent as HTML.
				thisemail.IsBodyHtml = true;
				// The parameterless SmtpClient takes its host and port from the application's mail
				// settings.
				SmtpClient send = new SmtpClient();
				// Sending waits for delivery, so a failure stops before the message below.
				send.Send(thisemail);
				MessageBox.Show("Email sent successfully");
                ArticleEmailed = true;
                this.emailedAddress = _activeCustomer.getEmail();
			}

		}
		/// <summary>
		/// Opens Help Desk Frm.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnFindArticle_Click(object sender, System.EventArgs e)
		{
			
			// The previewer gets the customer so it can send mail. When a real article is chosen,
			// its topic is preselected by looking up the ID for that subject.
			ArticlePreviewer articlePreviewer = new ArticlePreviewer();
			articlePreviewer.SetActiveCustomer(_activeCustomer);
			
			if (cmbArticles.Text != "Select an Article" && cmbArticles.Text != "")
			{
				
				articlePreviewer.SetActiveTopicID(articlePreviewer.GetTopicIDBySubject(cmbArticles.Text));
			}
			
			// Both an OK result and a topic ID other than -1 are required. The combo then shows
			// that topic's subject, and the email flag and address are copied from the previewer.
			if (articlePreviewer.ShowDialog() == DialogResult.OK && articlePreviewer.GetTopicID() != -1)
			{
				
				cmbArticles.Text = articlePreviewer.GetTopicSubject(articlePreviewer.GetTopicID());
                ArticleEmailed = true;
                this.emailedAddress = articlePreviewer.GetEmailedAddress();
			}
		}
		/// <summary>
		/// Filters articles by category/product.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbProducts_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string MyConString = new Globals().getKBConnectionString();
			// A product name containing "US" is cut at its first "US" and given version "2"; any
			// other name gets version "1". For example, "Editor US" becomes "Editor " with version
			// "2".
			string val = cmbProducts.Text;
			string ver = "";
			
			if (val.IndexOf("US") > -1)
			{
				
				val = val.Substring(0, val.IndexOf("US"));
				ver = "2";
			}
			else
			{
				
				ver = "1";
			}
			OdbcConnection connection;
			OdbcCommand command = new OdbcCommand();
			connection = new OdbcConnection(MyConString);
			connection.Open();
			command.Connection = connection;
			// The first branch takes topics whose category's parent category name matches both
			// patterns; the UNION adds topics whose own category name matches both. UNION also
			// removes duplicate subjects.
			command.CommandText = "SELECT t.subject FROM topics t, topics_categories tc WHERE t.topic_id = tc.topic_id AND tc.category_id = any(SELECT hc.category_id FROM help_categories hc, help_categories hcc WHERE hc.parent_id = hcc.category_id AND hcc.name LIKE ? and hcc.name LIKE ?)" + "UNION SELECT t.subject FROM topics t, topics_categories tc, help_categories hc WHERE t.topic_id = tc.topic_id AND tc.category_id = hc.category_id AND hc.name LIKE ? and hc.name LIKE ?";
			// ODBC parameters bind by position, not by name, so these four additions must stay in
			// the order of the four ? marks.
			command.Parameters.AddWithValue("@val1", "%" + val + "%");
			command.Parameters.AddWithValue("@ver1", "%" + ver + "%");
			command.Parameters.AddWithValue("@val2", "%" + val + "%");
			command.Parameters.AddWithValue("@ver2", "%" + ver + "%");

			OdbcDataReader knowledgeBase;
			knowledgeBase = command.ExecuteReader();

			// The old list is cleared only after the query runs, and then replaced even if the
			// query returns no rows.
			cmbArticles.Items.Clear();

			while (knowledgeBase.Read())
			{
				cmbArticles.Items.Add(knowledgeBase[0].ToString());
			}
			knowledgeBase.Close();
			connection.Close();
		}
		/// <summary>
		/// Gets execution date & time specification for the selected note type.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbNoteType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The combo index picks the entry from _noteTypes. The date controls are shown only
			// for types whose GetLaterExecution is true.
			NoteType selected = _noteTypes.GetNoteTypeByIndex(cmbNoteType.SelectedIndex);
			if(selected != null)
				lblDate.Visible = dtpExecutionDate.Visible = selected.GetLaterExecution();

			// The "Task" type is matched by its display name. Only the name combos and their
			// labels are shown; the ID combos stay hidden.
			if(cmbNoteType.Text == "Task")
			{
				cmbAvailableFor.Visible = true;
				cmbAssignTo.Visible = true;
				lblAssignTo.Visible = true;
				lblAvailableFor.Visible = true;
			}
			else
			{
				cmbAvailableFor.Visible = false;
				cmbAssignTo.Visible = false;
				lblAssignTo.Visible = false;
				lblAvailableFor.Visible = false;
			}
		}
		/// <summary>
		/// Finds the note to be reviewed.
		/// </summary>
		/// <param name="ID">Note ID</param>
		public void SetNoteID(int ID)
		{
			// Only the first note in the loaded result is used.
			CustomerNote note = (new CustomerNoteDM()).LoadCustomerNoteByNoteID(ID,new SqlConnection(Globals.CRM_connectionString)).getNoteByIndex(0);

			string name = ""; //CUSTOMER'S NAME
			// An ExID starting with "P" is a prospect, and its ID is the rest of the string
			// ("P123" gives "123"). Any other ExID is a customer's InCustID.
			if(note.getExID().StartsWith("P"))
			{
				name = (new ProspectDM()).LoadProspectByID(new Prospect(note.getExID().Substring(1)),new SqlConnection(Globals.CRM_connectionString)).getName();
			}
			else
			{
				// Customers are loaded through the main connection string, while prospects above
				// are loaded through the CRM one.
				name = (new CustomerDM()).LoadCustomer(new Customer(int.Parse(note.getExID())),new SqlConnection(Globals.connectionString)).getName();
			}

			this.txtCustomer.Text = name;
			// The stored note text goes into the read-only history box, not into txtNote, so
			// comments typed in txtNote are kept apart from it.
			txtHistory.Text = note.getNote();
			txtSubject.Text = note.getNoteSubject();
			cmbAssignToID.Text = note.getAssignTo().ToString();
			cmbAvailableForID.Text = note.getAvailableFor().ToString();
			cmbStatus.SelectedIndex = note.getNoteStatus();
			cmbPriority.SelectedIndex = note.getNotePriority();
			// DateTime.MinValue and MaxValue are skipped because they lie outside the range a
			// DateTimePicker accepts and would throw. In that case the picker keeps its current
			// value.
			if(note.getExecutionDateTime() > DateTime.MinValue && note.getExecutionDateTime() < DateTime.MaxValue)
			{
				dtpExecutionDate.Value = note.getExecutionDateTime();
			}
			// This always selects the first note type rather than the one stored with the note.
			// The selection change runs the handler that sets the date and task controls'
			// visibility.
			this.cmbNoteType.SelectedIndex = 0;
		}
		/// <summary>
		/// Sets users to Assign to.
		/// </summary>
		private void GetUsers()
		{
			// Each row adds its ID to the hidden combo and its screen name to the visible one in
			// the same step, which keeps the indexes of the two combos aligned.
			SqlConnection m_sqlConnection = new SqlConnection(Globals.CRM_connectionString);
			m_sqlConnection.Open();
			SqlCommand salesList = new SqlCommand("",m_sqlConnection);
			salesList.CommandText = "SELECT ID, ScreenName FROM App_Users";
			SqlDataReader sales = salesList.ExecuteReader();
			while(sales.Read())
			{
				this.cmbAssignToID.Items.Add(sales.GetValue(0));
				this.cmbAssignTo.Items.Add(sales.GetValue(1).ToString());
			}
			sales.Close();
			m_sqlConnection.Close();
		}
		/// <summary>
		/// Sets groups assigned for.
		/// </summary>
		private void GetGroups()
		{
			// This works like GetUsers, pairing group IDs with group names.
			SqlConnection m_sqlConnection = new SqlConnection(Globals.CRM_connectionString);
			m_sqlConnection.Open();
			SqlCommand groupList = new SqlCommand("",m_sqlConnection);
			groupList.CommandText = "SELECT ID, Name FROM App_Security_Groups";
			SqlDataReader group = groupList.ExecuteReader();
			while(group.Read())
			{
				this.cmbAvailableForID.Items.Add(group.GetValue(0));
				this.cmbAvailableFor.Items.Add(group.GetValue(1).ToString());
			}
			group.Close();
			m_sqlConnection.Close();
		}
		//MAKES BUTTONS VISIBLE/INVISIBLE BY INDICATION FROM CALLER.
		/// <summary>
		/// Makes buttons visible/invisible by indication from caller.
		/// </summary>
		/// <param name="buttonID">Button enumeration ID.</param>
		/// <param name="value">Visible?.</param>
		public void ShowButtons(VisibleFields buttonID, bool value)
		{
			// Values not listed here change nothing. NADIALOG swaps Ok and Cancel for a single
			// Close button; Close also returns DialogResult.Cancel.
			switch (buttonID)
			{
				case VisibleFields.CUSTOMER:
					this.txtCustomer.Visible = value;
					this.lblCustomer.Visible = value;
					break;
				case VisibleFields.PRODUCT:
					this.lblProduct.Visible = value;
					this.cmbProducts.Visible = value;
					break;
				case VisibleFields.EMAIL:
					this.btnEmailArticle.Visible = value;
					break;
				case VisibleFields.ARTICLE:
					this.btnFindArticle.Visible = value;
					this.lblArticle.Visible = value;
					this.cmbArticles.Visible = value;
					break;
				case VisibleFields.NADIALOG:
					this.btnCancel.Visible = !value;
					this.btnOk.Visible = !value;
					this.btnClose.Visible = value;
					break;
			}
		}
		/// <summary>
		/// Syncs between unvisible combo boxes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbAssignToID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This pulls the name combo to the same index. The comparison stops the paired
			// handlers from setting each other again once the indexes match. The ID text is then
			// parsed and written back through setAssignTo.
			if (cmbAssignToID.SelectedIndex != cmbAssignTo.SelectedIndex)
			{
				cmbAssignTo.SelectedIndex = cmbAssignToID.SelectedIndex;
			}
			this.setAssignTo(Int32.Parse(this.cmbAssignToID.Text));
		}
		/// <summary>
		/// Syncs between unvisible combo boxes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbAvailableForID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This does the same as the assign-to handler, for the group pair.
			if (cmbAvailableForID.SelectedIndex != cmbAvailableFor.SelectedIndex)
			{
				cmbAvailableFor.SelectedIndex = cmbAvailableForID.SelectedIndex;
			}
			this.setAvailableFor(Int32.Parse(this.cmbAvailableForID.Text));
		}
		/// <summary>
		/// Syncs between unvisible combo boxes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbAssignTo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Picking a name moves the ID combo to the same index. For example, choosing the third
			// name selects the third ID, whose text is then parsed.
			if (cmbAssignToID.SelectedIndex != cmbAssignTo.SelectedIndex)
			{
				cmbAssignToID.SelectedIndex = cmbAssignTo.SelectedIndex;
			}
			this.setAssignTo(Int32.Parse(this.cmbAssignToID.Text));
		}
		/// <summary>
		/// Syncs between unvisible combo boxes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbAvailableFor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Picking a group name moves the group ID combo to the same index before its text is
			// parsed.
			if (cmbAvailableForID.SelectedIndex != cmbAvailableFor.SelectedIndex)
			{
				cmbAvailableForID.SelectedIndex = cmbAvailableFor.SelectedIndex;
			}
			this.setAvailableFor(Int32.Parse(this.cmbAvailableForID.Text));
		}
	}
}
