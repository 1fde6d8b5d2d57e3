/*
 * Shows customer rows, each joined to its user-type description, in a read-only grid and lets the
 * user pick one by double-clicking. The picked row's ID, name and contact are copied into a
 * Customer object. The form's DialogResult is then set to OK, so a caller that opened the form can
 * read the choice through getSelectedCustomer. Both constructors point the connection at the
 * application's connection string once the designer code has created it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace VeldeRex
{
	public class ListUsersFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnName;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnID;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnContact;
		public System.Data.DataTable dtCustomers;
		public DorraTecDLL.Business.Customer _Customer;
		private System.Windows.Forms.DataGrid dgAvailableCustomers;
		private System.Data.SqlClient.SqlConnection sqlConnMain;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ListUsersFrm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// This must come after InitializeComponent, since sqlConnMain is only created there.
			sqlConnMain.ConnectionString = new VeldeRex.Globals().getConnectionString();
		}

		public ListUsersFrm(Form mdiParent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// add the parent form as a property of this object
			this.MdiParent = mdiParent;
			sqlConnMain.ConnectionString = new VeldeRex.Globals().getConnectionString();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.dgAvailableCustomers = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dgColumnID = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgColumnName = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgColumnContact = new System.Windows.Forms.DataGridTextBoxColumn();
			this.sqlConnMain = new System.Data.SqlClient.SqlConnection();
			((System.ComponentModel.ISupportInitialize)(this.dgAvailableCustomers)).BeginInit();
			this.SuspendLayout();
			// 
			// dgAvailableCustomers
			// 
			this.dgAvailableCustomers.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgAvailableCustomers.CaptionBackColor = System.Drawing.SystemColors.Control;
			this.dgAvailableCustomers.DataMember = "";
			this.dgAvailableCustomers.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgAvailableCustomers.LinkColor = System.Drawing.SystemColors.Control;
			this.dgAvailableCustomers.Location = new System.Drawing.Point(8, 8);
			this.dgAvailableCustomers.Name = "dgAvailableCustomers";
			this.dgAvailableCustomers.ReadOnly = true;
			this.dgAvailableCustomers.SelectionBackColor = System.Drawing.SystemColors.Control;
			this.dgAvailableCustomers.Size = new System.Drawing.Size(368, 272);
			this.dgAvailableCustomers.TabIndex = 0;
			this.dgAvailableCustomers.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																											 this.dataGridTableStyle1});
			this.dgAvailableCustomers.DoubleClick += new System.EventHandler(this.dgAvailableCustomers_DoubleClick);
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.DataGrid = this.dgAvailableCustomers;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												  this.dgColumnID,
																												  this.dgColumnName,
																												  this.dgColumnContact});
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "Customers";
			// 
			// dgColumnID
			// 
			this.dgColumnID.Format = "";
			this.dgColumnID.FormatInfo = null;
			this.dgColumnID.HeaderText = "User ID";
			this.dgColumnID.MappingName = "CustID";
			this.dgColumnID.Width = 75;
			// 
			// dgColumnName
			// 
			this.dgColumnName.Format = "";
			this.dgColumnName.FormatInfo = null;
			this.dgColumnName.HeaderText = "Company Name";
			this.dgColumnName.MappingName = "Name";
			this.dgColumnName.Width = 75;
			// 
			// dgColumnContact
			// 
			this.dgColumnContact.Format = "";
			this.dgColumnContact.FormatInfo = null;
			this.dgColumnContact.HeaderText = "Contact";
			this.dgColumnContact.MappingName = "Contact";
			this.dgColumnContact.Width = 75;
			// 
			// sqlConnMain
			// 
			this.sqlConnMain.FireInfoMessageEventOnUserErrors = false;
			// 
			// ListUsersFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(384, 294);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.dgAvailableCustomers});
			this.Name = "ListUsersFrm";
			this.Text = "System Users";
			this.Load += new System.EventHandler(this.ListUsersFrm_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgAvailableCustomers)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void ListUsersFrm_Load(object sender, System.EventArgs e)
		{
			SqlDataAdapter myAdapter = new SqlDataAdapter("", sqlConnMain);
			// The join keeps only customers whose usrUserTypeID matches a usrUserType.ID. Fill
			// opens and closes the connection itself.
			myAdapter.SelectCommand = new SqlCommand("SELECT Cust.*, usrUserType.Description As usrUserTypeDesc FROM Cust, usrUserType WHERE usrUserTypeID = usrUserType.ID", sqlConnMain);
			myAdapter.UpdateCommand = new SqlCommand("UPDATE Cust SET Tel1 = @Tel1, Contact=@Contact, Name=@Name, Fax=@Fax,Email=@Email");
			// The name "Customers" must equal dataGridTableStyle1.MappingName, or the styled ID,
			// Name and Contact columns are not applied.
			DataTable dtCustomers = new DataTable("Customers");
			
			myAdapter.Fill(dtCustomers);

			dgAvailableCustomers.DataSource = dtCustomers;
		}

		private void dgAvailableCustomers_DoubleClick(object sender, System.EventArgs e)
		{
			int iCurrentRowIndex = this.dgAvailableCustomers.CurrentRowIndex;
			_Customer = new DorraTecDLL.Business.Customer();

			// Column indexes follow the table style order: 0 is CustID, 1 is Name and 2 is
			// Contact. For example, a double-click on row 3 reads cells (3,1), (3,2) and (3,0).
			_Customer.setName(dgAvailableCustomers[iCurrentRowIndex, 1].ToString());
			_Customer.setContact(dgAvailableCustomers[iCurrentRowIndex, 2].ToString());
			_Customer.setCustomerID(dgAvailableCustomers[iCurrentRowIndex, 0].ToString());

			// Setting DialogResult closes a form shown with ShowDialog.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// This is null until a row has been double-clicked.
		/// </summary>
		public DorraTecDLL.Business.Customer getSelectedCustomer()
		{
			return _Customer;
		}

	}
}
