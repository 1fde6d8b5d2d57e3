/*
 * A Windows Forms search window that builds a filtered SQL SELECT from its text boxes and combo
 * boxes and binds the rows to a read-only DataGrid. On load it fills the user-type and sales-stage
 * lists from two databases. The search button, executesearch, most text-box edits, the radio
 * toggles and the interest list all call LimitResults. LimitResults reuses the shared sqlConnMain,
 * pointing it at the customer or prospect database according to the radio buttons. It fills one
 * DataTable per selected type and rebinds the grid, which other forms read through
 * getSearchResultGrid and getCustomersSelected.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace VeldeRex
{
	public class SearchUsersFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtCompanyName;
		private System.Windows.Forms.TextBox txtContact;
		private System.Windows.Forms.TextBox txtCity;
		private System.Windows.Forms.TextBox txtPhone;
		private System.Windows.Forms.TextBox txtFax;
		private System.Windows.Forms.ComboBox cmbStatus;
		private System.Windows.Forms.ComboBox cmbUserType;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox txtPostalCode;
		private System.Data.SqlClient.SqlConnection sqlConnMain;
		private System.Windows.Forms.ComboBox cmbCountry;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.TextBox txtState;
		private System.Windows.Forms.TextBox txtCustomerID;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.RadioButton radCustomers;
		private System.Windows.Forms.RadioButton radProspects;
		private System.Windows.Forms.DataGridTableStyle dgStyleCustomer;
		private System.Windows.Forms.DataGrid dgSearchResults;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnUserType;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnAlternateEmail;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnEmail;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnZip;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnCountry;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnState;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnCity;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnFax;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnTel1;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnContact;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnName;
        private System.Windows.Forms.DataGridTextBoxColumn dgColumnProspectID;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnCustID;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridProspectsID;

		private System.ComponentModel.Container components;
		private System.Windows.Forms.DataGridTextBoxColumn dgColumnSalesStage;
		private System.Windows.Forms.Label lblSalesStage;
		private System.Windows.Forms.ComboBox cmbSalesStage;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        public Button btnNewProspect;
        private Panel panel1;
        private Label label12;
        private DataGridTextBoxColumn dgColumnInterest;
        private ComboBox cmbSrchIntrst;
        private Label label13;
        private DataGridTextBoxColumn dgColumnCheckedOutBy;
        private RadioButton radBoth;
        private TextBox txtAddress;
        private Label label14;
        private Label label15;
        private Label label16;
        private TextBox txtReseller;
        private TextBox txtAcctPackage;
        private TabPage pgAccountingSoftwares;
        private TableLayoutPanel tableSoftwares;
        private MenuStrip menuStrip1;
        private TabControl tabControl;
        private ArrayList selectedSoftwares;
        		
		public SearchUsersFrm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            selectedSoftwares = new ArrayList();
		}

		/// <summary>
		/// mdiParent must be a frmMain, or the cast throws InvalidCastException; the New Prospect
		/// button is wired to that parent's menuItem8_Click handler.
		/// </summary>
		public SearchUsersFrm(Form mdiParent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			MdiParent = mdiParent;
            selectedSoftwares = new ArrayList();
			btnNewProspect.Click += new System.EventHandler(((frmMain)mdiParent).menuItem8_Click);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchUsersFrm));
            this.txtCompanyName = new System.Windows.Forms.TextBox();
            this.txtContact = new System.Windows.Forms.TextBox();
            this.txtCity = new System.Windows.Forms.TextBox();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.txtFax = new System.Windows.Forms.TextBox();
            this.cmbStatus = new System.Windows.Forms.ComboBox();
            this.cmbUserType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.txtPostalCode = new System.Windows.Forms.TextBox();
            this.sqlConnMain = new System.Data.SqlClient.SqlConnection();
            this.cmbCountry = new System.Windows.Forms.ComboBox();
            this.txtState = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.txtCustomerID = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.radCustomers = new System.Windows.Forms.RadioButton();
            this.radProspects = new System.Windows.Forms.RadioButton();
            this.dgStyleCustomer = new System.Windows.Forms.DataGridTableStyle();
            this.dgSearchResults = new System.Windows.Forms.DataGrid();
            this.dgColumnCustID = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgColumnProspectID = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgColumnCheckedOutBy = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgColumnSalesStage = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgColumnName = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgColumnContact = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgColumnTel1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgColumnFax = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgColumnEmail = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgColumnZip = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgColumnUserType = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgColumnInterest = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgColumnAlternateEmail = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgColumnCountry = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgColumnState = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgColumnCity = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridProspectsID = new System.Windows.Forms.DataGridTextBoxColumn();
            this.lblSalesStage = new System.Windows.Forms.Label();
            this.cmbSalesStage = new System.Windows.Forms.ComboBox();
            this.btnNewProspect = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbSrchIntrst = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.radBoth = new System.Windows.Forms.RadioButton();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.txtReseller = new System.Windows.Forms.TextBox();
            this.txtAcctPackage = new System.Windows.Forms.TextBox();
            this.pgAccountingSoftwares = new System.Windows.Forms.TabPage();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.tableSoftwares = new System.Windows.Forms.TableLayoutPanel();
            this.tabControl = new System.Windows.Forms.TabControl();
            ((System.ComponentModel.ISupportInitialize)(this.dgSearchResults)).BeginInit();
            this.panel1.SuspendLayout();
            this.pgAccountingSoftwares.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtCompanyName
            // 
            this.txtCompanyName.Location = new System.Drawing.Point(84, 62);
            this.txtCompanyName.Name = "txtCompanyName";
            this.txtCompanyName.Size = new System.Drawing.Size(192, 20);
            this.txtCompanyName.TabIndex = 3;
            this.txtCompanyName.TextChanged += new System.EventHandler(this.txtFieldChanged);
            // 
            // txtContact
            // 
            this.txtContact.Location = new System.Drawing.Point(356, 36);
            this.txtContact.Name = "txtContact";
            this.txtContact.Size = new System.Drawing.Size(144, 20);
            this.txtContact.TabIndex = 4;
            this.txtContact.TextChanged += new System.EventHandler(this.txtFieldChanged);
            // 
            // txtCity
            // 
            this.txtCity.Location = new System.Drawing.Point(84, 113);
            this.txtCity.Name = "txtCity";
            this.txtCity.Size = new System.Drawing.Size(100, 20);
            this.txtCity.TabIndex = 5;
            this.txtCity.TextChanged += new System.EventHandler(this.txtFieldChanged);
            // 
            // txtPhone
            // 
            this.txtPhone.Location = new System.Drawing.Point(356, 62);
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(144, 20);
            this.txtPhone.TabIndex = 8;
            this.txtPhone.TextChanged += new System.EventHandler(this.txtFieldChanged);
            // 
            // txtFax
            // 
            this.txtFax.Location = new System.Drawing.Point(356, 115);
            this.txtFax.Name = "txtFax";
            this.txtFax.Size = new System.Drawing.Size(144, 20);
            this.txtFax.TabIndex = 9;
            this.txtFax.TextChanged += new System.EventHandler(this.txtFieldChanged);
            // 
            // cmbStatus
            // 
            this.cmbStatus.Items.AddRange(new object[] {
            "Select A Status",
            "Active",
            "Inactive"});
            this.cmbStatus.Location = new System.Drawing.Point(356, 141);
            this.cmbStatus.Name = "cmbStatus";
            this.cmbStatus.Size = new System.Drawing.Size(144, 21);
            this.cmbStatus.TabIndex = 1;
            this.cmbStatus.Text = "Select A Status";
            // 
            // cmbUserType
            // 
            this.cmbUserType.Items.AddRange(new object[] {
            "Select A Type",
            "End user",
            "Reseller",
            "Both - End user and reseller",
            "Admin"});
            this.cmbUserType.Location = new System.Drawing.Point(616, 35);
            this.cmbUserType.Name = "cmbUserType";
            this.cmbUserType.Size = new System.Drawing.Size(121, 21);
            this.cmbUserType.TabIndex = 2;
            this.cmbUserType.Text = "Select A Type";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(51, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(27, 23);
            this.label1.TabIndex = 12;
            this.label1.Text = "ID:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(20, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 16);
            this.label2.TabIndex = 13;
            this.label2.Text = "Company:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(49, 118);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 16);
            this.label3.TabIndex = 14;
            this.label3.Text = "City:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(292, 38);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 16);
            this.label4.TabIndex = 15;
            this.label4.Text = "Contact:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(292, 144);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 16);
            this.label5.TabIndex = 16;
            this.label5.Text = "Status:";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(544, 38);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 16);
            this.label6.TabIndex = 17;
            this.label6.Text = "User Type:";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(188, 118);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(40, 16);
            this.label7.TabIndex = 18;
            this.label7.Text = "State:";
            // 
            // label8
            // 
            this.label8.AllowDrop = true;
            this.label8.Location = new System.Drawing.Point(183, 144);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 16);
            this.label8.TabIndex = 19;
            this.label8.Text = "Country:";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(294, 65);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 13);
            this.label9.TabIndex = 20;
            this.label9.Text = "Phone:";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(308, 118);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(40, 16);
            this.label10.TabIndex = 21;
            this.label10.Text = "Fax:";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(14, 144);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 16);
            this.label11.TabIndex = 22;
            this.label11.Text = "Postal/Zip:";
            // 
            // txtPostalCode
            // 
            this.txtPostalCode.Location = new System.Drawing.Point(84, 139);
            this.txtPostalCode.Name = "txtPostalCode";
            this.txtPostalCode.Size = new System.Drawing.Size(83, 20);
            this.txtPostalCode.TabIndex = 10;
            this.txtPostalCode.TextChanged += new System.EventHandler(this.txtFieldChanged);
            // 
            // sqlConnMain
            // 
            this.sqlConnMain.FireInfoMessageEventOnUserErrors = false;
            // 
            // cmbCountry
            // 
            this.cmbCountry.AllowDrop = true;
            this.cmbCountry.ItemHeight = 13;
            this.cmbCountry.Items.AddRange(new object[] {
            "Select A Country",
            "CAN:Canada",
            "US:United States",
            "Other"});
            this.cmbCountry.Location = new System.Drawing.Point(236, 141);
            this.cmbCountry.Name = "cmbCountry";
            this.cmbCountry.Size = new System.Drawing.Size(40, 21);
            this.cmbCountry.TabIndex = 6;
            this.cmbCountry.Text = "Select A Country";
            // 
            // txtState
            // 
            this.txtState.Location = new System.Drawing.Point(236, 113);
            this.txtState.Name = "txtState";
            this.txtState.Size = new System.Drawing.Size(40, 20);
            this.txtState.TabIndex = 7;
            this.txtState.TextChanged += new System.EventHandler(this.txtFieldChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(356, 5);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(163, 24);
            this.btnSearch.TabIndex = 12;
            this.btnSearch.Text = "Execute Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtCustomerID
            // 
            this.txtCustomerID.Location = new System.Drawing.Point(84, 36);
            this.txtCustomerID.Name = "txtCustomerID";
            this.txtCustomerID.Size = new System.Drawing.Size(104, 20);
            this.txtCustomerID.TabIndex = 0;
            this.txtCustomerID.TextChanged += new System.EventHandler(this.txtFieldChanged);
            // 
            // lblEmail
            // 
            this.lblEmail.Location = new System.Drawing.Point(300, 89);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(41, 16);
            this.lblEmail.TabIndex = 30;
            this.lblEmail.Text = "Email";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(356, 89);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(144, 20);
            this.txtEmail.TabIndex = 11;
            // 
            // radCustomers
            // 
            this.radCustomers.AutoSize = true;
            this.radCustomers.Checked = true;
            this.radCustomers.Location = new System.Drawing.Point(12, 8);
            this.radCustomers.Name = "radCustomers";
            this.radCustomers.Size = new System.Drawing.Size(74, 17);
            this.radCustomers.TabIndex = 31;
            this.radCustomers.TabStop = true;
            this.radCustomers.Text = "Customers";
            this.radCustomers.UseVisualStyleBackColor = true;
            this.radCustomers.CheckedChanged += new System.EventHandler(this.radCustomers_CheckedChanged);
            // 
            // radProspects
            // 
            this.radProspects.AutoSize = true;
            this.radProspects.Location = new System.Drawing.Point(116, 8);
            this.radProspects.Name = "radProspects";
            this.radProspects.Size = new System.Drawing.Size(72, 17);
            this.radProspects.TabIndex = 32;
            this.radProspects.Text = "Prospects";
            this.radProspects.UseVisualStyleBackColor = true;
            this.radProspects.Visible = false;
            this.radProspects.CheckedChanged += new System.EventHandler(this.radProspects_CheckedChanged);
            // 
            // dgStyleCustomer
            // 
            this.dgStyleCustomer.DataGrid = this.dgSearchResults;
            this.dgStyleCustomer.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dgColumnCustID,
            this.dgColumnProspectID,
            this.dataGridTextBoxColumn1,
            this.dgColumnCheckedOutBy,
            this.dgColumnSalesStage,
            this.dgColumnName,
            this.dgColumnContact,
            this.dgColumnTel1,
            this.dgColumnFax,
            this.dgColumnEmail,
            this.dgColumnZip,
            this.dgColumnUserType,
            this.dgColumnInterest,
            this.dgColumnAlternateEmail,
            this.dgColumnCountry,
            this.dgColumnState,
            this.dgColumnCity});
            this.dgStyleCustomer.HeaderForeColor = System.Drawing.Color.Black;
            this.dgStyleCustomer.MappingName = "Customers";
            this.dgStyleCustomer.SelectionBackColor = System.Drawing.Color.DarkBlue;
            // 
            // dgSearchResults
            // 
            this.dgSearchResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgSearchResults.BackgroundColor = System.Drawing.Color.Ivory;
            this.dgSearchResults.CaptionBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.dgSearchResults.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.dgSearchResults.CaptionText = "Customers";
            this.dgSearchResults.CausesValidation = false;
            this.dgSearchResults.DataMember = "";
            this.dgSearchResults.HeaderBackColor = System.Drawing.Color.Navy;
            this.dgSearchResults.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgSearchResults.Location = new System.Drawing.Point(-1, 177);
            this.dgSearchResults.Name = "dgSearchResults";
            this.dgSearchResults.ParentRowsVisible = false;
            this.dgSearchResults.ReadOnly = true;
            this.dgSearchResults.SelectionBackColor = System.Drawing.SystemColors.ControlLight;
            this.dgSearchResults.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.dgSearchResults.Size = new System.Drawing.Size(815, 297);
            this.dgSearchResults.TabIndex = 27;
            this.dgSearchResults.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dgStyleCustomer});
            // 
            // dgColumnCustID
            // 
            this.dgColumnCustID.Format = "";
            this.dgColumnCustID.FormatInfo = null;
            this.dgColumnCustID.HeaderText = "Customer ID";
            this.dgColumnCustID.MappingName = "CustId";
            this.dgColumnCustID.ReadOnly = true;
            this.dgColumnCustID.Width = 75;
            // 
            // dgColumnProspectID
            // 
            this.dgColumnProspectID.Format = "";
            this.dgColumnProspectID.FormatInfo = null;
            this.dgColumnProspectID.HeaderText = "Prospect ID";
            this.dgColumnProspectID.MappingName = "ProspectID";
            this.dgColumnProspectID.Width = 75;
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.FormatInfo = null;
            this.dataGridTextBoxColumn1.HeaderText = "Last Updated";
            this.dataGridTextBoxColumn1.MappingName = "LastUpdate";
            this.dataGridTextBoxColumn1.Width = 75;
            // 
            // dgColumnCheckedOutBy
            // 
            this.dgColumnCheckedOutBy.Format = "";
            this.dgColumnCheckedOutBy.FormatInfo = null;
            this.dgColumnCheckedOutBy.HeaderText = "Checked Out By";
            this.dgColumnCheckedOutBy.MappingName = "UserCheckedOutBy";
            this.dgColumnCheckedOutBy.Width = 75;
            // 
            // dgColumnSalesStage
            // 
            this.dgColumnSalesStage.Format = "";
            this.dgColumnSalesStage.FormatInfo = null;
            this.dgColumnSalesStage.HeaderText = "Sales Stage";
            this.dgColumnSalesStage.MappingName = "Sales_Stage";
            this.dgColumnSalesStage.NullText = "";
            this.dgColumnSalesStage.Width = 75;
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
            // dgColumnTel1
            // 
            this.dgColumnTel1.Format = "";
            this.dgColumnTel1.FormatInfo = null;
            this.dgColumnTel1.HeaderText = "Phone";
            this.dgColumnTel1.MappingName = "Tel1";
            this.dgColumnTel1.Width = 75;
            // 
            // dgColumnFax
            // 
            this.dgColumnFax.Format = "";
            this.dgColumnFax.FormatInfo = null;
            this.dgColumnFax.HeaderText = "Fax";
            this.dgColumnFax.MappingName = "Fax";
            this.dgColumnFax.Width = 75;
            // 
            // dgColumnEmail
            // 
            this.dgColumnEmail.Format = "";
            this.dgColumnEmail.FormatInfo = null;
            this.dgColumnEmail.HeaderText = "Email";
            this.dgColumnEmail.MappingName = "Email";
            this.dgColumnEmail.Width = 75;
            // 
            // dgColumnZip
            // 
            this.dgColumnZip.Format = "";
            this.dgColumnZip.FormatInfo = null;
            this.dgColumnZip.HeaderText = "ZIP";
            this.dgColumnZip.MappingName = "Zip";
            this.dgColumnZip.Width = 75;
            // 
            // dgColumnUserType
            // 
            this.dgColumnUserType.Format = "";
            this.dgColumnUserType.FormatInfo = null;
            this.dgColumnUserType.HeaderText = "User Type";
            this.dgColumnUserType.MappingName = "usrUserTypeDesc";
            this.dgColumnUserType.Width = 75;
            // 
            // dgColumnInterest
            // 
            this.dgColumnInterest.Format = "";
            this.dgColumnInterest.FormatInfo = null;
            this.dgColumnInterest.HeaderText = "Interest";
            this.dgColumnInterest.MappingName = "Interest";
            this.dgColumnInterest.Width = 75;
            // 
            // dgColumnAlternateEmail
            // 
            this.dgColumnAlternateEmail.Format = "";
            this.dgColumnAlternateEmail.FormatInfo = null;
            this.dgColumnAlternateEmail.HeaderText = "Alternate Email";
            this.dgColumnAlternateEmail.MappingName = "usrAlternateEmail";
            this.dgColumnAlternateEmail.Width = 75;
            // 
            // dgColumnCountry
            // 
            this.dgColumnCountry.Format = "";
            this.dgColumnCountry.FormatInfo = null;
            this.dgColumnCountry.HeaderText = "Country";
            this.dgColumnCountry.MappingName = "Cntry";
            this.dgColumnCountry.Width = 75;
            // 
            // dgColumnState
            // 
            this.dgColumnState.Format = "";
            this.dgColumnState.FormatInfo = null;
            this.dgColumnState.HeaderText = "State";
            this.dgColumnState.MappingName = "Area";
            this.dgColumnState.Width = 75;
            // 
            // dgColumnCity
            // 
            this.dgColumnCity.Format = "";
            this.dgColumnCity.FormatInfo = null;
            this.dgColumnCity.HeaderText = "City";
            this.dgColumnCity.MappingName = "City";
            this.dgColumnCity.Width = 75;
            // 
            // dataGridProspectsID
            // 
            this.dataGridProspectsID.Format = "";
            this.dataGridProspectsID.FormatInfo = null;
            this.dataGridProspectsID.MappingName = "ProspectsID";
            this.dataGridProspectsID.Width = 75;
            // 
            // lblSalesStage
            // 
            this.lblSalesStage.AutoSize = true;
            this.lblSalesStage.Location = new System.Drawing.Point(546, 94);
            this.lblSalesStage.Name = "lblSalesStage";
            this.lblSalesStage.Size = new System.Drawing.Size(64, 13);
            this.lblSalesStage.TabIndex = 34;
            this.lblSalesStage.Text = "Sales Stage";
            // 
            // cmbSalesStage
            // 
            this.cmbSalesStage.FormattingEnabled = true;
            this.cmbSalesStage.Location = new System.Drawing.Point(616, 89);
            this.cmbSalesStage.Name = "cmbSalesStage";
            this.cmbSalesStage.Size = new System.Drawing.Size(121, 21);
            this.cmbSalesStage.TabIndex = 35;
            this.cmbSalesStage.Text = "Select a Stage";
            // 
            // btnNewProspect
            // 
            this.btnNewProspect.Location = new System.Drawing.Point(541, 4);
            this.btnNewProspect.Name = "btnNewProspect";
            this.btnNewProspect.Size = new System.Drawing.Size(269, 25);
            this.btnNewProspect.TabIndex = 36;
            this.btnNewProspect.Text = "New Prospect";
            this.btnNewProspect.UseVisualStyleBackColor = true;
            this.btnNewProspect.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.panel1.Controls.Add(this.label12);
            this.panel1.Location = new System.Drawing.Point(610, 430);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 22);
            this.panel1.TabIndex = 37;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(3, 3);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(41, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "label12";
            this.label12.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // cmbSrchIntrst
            // 
            this.cmbSrchIntrst.FormattingEnabled = true;
            this.cmbSrchIntrst.Location = new System.Drawing.Point(616, 115);
            this.cmbSrchIntrst.Name = "cmbSrchIntrst";
            this.cmbSrchIntrst.Size = new System.Drawing.Size(121, 21);
            this.cmbSrchIntrst.TabIndex = 1;
            this.cmbSrchIntrst.Visible = false;
            this.cmbSrchIntrst.SelectedIndexChanged += new System.EventHandler(this.cmbSrchIntrst_SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(528, 118);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(82, 13);
            this.label13.TabIndex = 38;
            this.label13.Text = "Product Interest";
            this.label13.Visible = false;
            // 
            // radBoth
            // 
            this.radBoth.AutoSize = true;
            this.radBoth.Location = new System.Drawing.Point(231, 8);
            this.radBoth.Name = "radBoth";
            this.radBoth.Size = new System.Drawing.Size(47, 17);
            this.radBoth.TabIndex = 39;
            this.radBoth.Text = "Both";
            this.radBoth.UseVisualStyleBackColor = true;
            this.radBoth.Visible = false;
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(84, 89);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(192, 20);
            this.txtAddress.TabIndex = 40;
            this.txtAddress.TextChanged += new System.EventHandler(this.txtFieldChanged);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(28, 92);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(48, 16);
            this.label14.TabIndex = 41;
            this.label14.Text = "Address:";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(544, 65);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(64, 16);
            this.label15.TabIndex = 43;
            this.label15.Text = "Reseller:";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(538, 139);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(64, 31);
            this.label16.TabIndex = 45;
            this.label16.Text = "Accounting Package:";
            // 
            // txtReseller
            // 
            this.txtReseller.Location = new System.Drawing.Point(616, 61);
            this.txtReseller.Name = "txtReseller";
            this.txtReseller.Size = new System.Drawing.Size(121, 20);
            this.txtReseller.TabIndex = 46;
            this.txtReseller.TextChanged += new System.EventHandler(this.txtFieldChanged);
            // 
            // txtAcctPackage
            // 
            this.txtAcctPackage.Location = new System.Drawing.Point(616, 141);
            this.txtAcctPackage.Name = "txtAcctPackage";
            this.txtAcctPackage.Size = new System.Drawing.Size(121, 20);
            this.txtAcctPackage.TabIndex = 47;
            this.txtAcctPackage.TextChanged += new System.EventHandler(this.txtFieldChanged);
            // 
            // pgAccountingSoftwares
            // 
            this.pgAccountingSoftwares.Controls.Add(this.tableSoftwares);
            this.pgAccountingSoftwares.Controls.Add(this.menuStrip1);
            this.pgAccountingSoftwares.Location = new System.Drawing.Point(4, 22);
            this.pgAccountingSoftwares.Name = "pgAccountingSoftwares";
            this.pgAccountingSoftwares.Padding = new System.Windows.Forms.Padding(3);
            this.pgAccountingSoftwares.Size = new System.Drawing.Size(806, 0);
            this.pgAccountingSoftwares.TabIndex = 0;
            this.pgAccountingSoftwares.Text = "Accounting Softwares";
            this.pgAccountingSoftwares.UseVisualStyleBackColor = true;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Location = new System.Drawing.Point(3, 3);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(800, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // tableSoftwares
            // 
            this.tableSoftwares.ColumnCount = 5;
            this.tableSoftwares.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableSoftwares.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableSoftwares.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableSoftwares.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableSoftwares.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableSoftwares.Location = new System.Drawing.Point(17, 17);
            this.tableSoftwares.Name = "tableSoftwares";
            this.tableSoftwares.RowCount = 1;
            this.tableSoftwares.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableSoftwares.Size = new System.Drawing.Size(781, 28);
            this.tableSoftwares.TabIndex = 0;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.pgAccountingSoftwares);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tabControl.Location = new System.Drawing.Point(0, 430);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(814, 25);
            this.tabControl.TabIndex = 33;
            this.tabControl.Visible = false;
            this.tabControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tabControl_MouseClick);
            // 
            // SearchUsersFrm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(814, 455);
            this.Controls.Add(this.txtAcctPackage);
            this.Controls.Add(this.txtReseller);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.radBoth);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.cmbSrchIntrst);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnNewProspect);
            this.Controls.Add(this.cmbSalesStage);
            this.Controls.Add(this.lblSalesStage);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.radProspects);
            this.Controls.Add(this.dgSearchResults);
            this.Controls.Add(this.radCustomers);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtFax);
            this.Controls.Add(this.txtPhone);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cmbUserType);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.txtCustomerID);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtPostalCode);
            this.Controls.Add(this.txtCompanyName);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtContact);
            this.Controls.Add(this.txtCity);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txtState);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmbCountry);
            this.Controls.Add(this.cmbStatus);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.label11);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "SearchUsersFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Search Customers";
            this.Load += new System.EventHandler(this.SearchUsersFrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgSearchResults)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pgAccountingSoftwares.ResumeLayout(false);
            this.pgAccountingSoftwares.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void SearchUsersFrm_Load(object sender, System.EventArgs e)
		{
			// The Nth row read becomes item N of cmbUserType, and LimitResults sends that position
			// as usrUserTypeID, so the read order must match type IDs 1, 2, 3 and so on.
			SqlConnection myConnection = new SqlConnection(Globals.connectionString);
			myConnection.Open();
			SqlCommand myCommand = new SqlCommand("",myConnection);
			myCommand.CommandText = "SELECT * FROM usrUserType";
			SqlDataReader myReader = myCommand.ExecuteReader();
			// The table's types replace the designer's, after the placeholder at index 0.
			cmbUserType.Items.Clear();
			cmbUserType.Items.Add("Select A Type");
			while(myReader.Read())
			{
				cmbUserType.Items.Add(myReader.GetValue(3));
			}
			myReader.Close();
			myConnection.Close();
            // Sales stages live in the CRM database; GROUP BY yields one entry per distinct stage.
            myConnection = new SqlConnection(Globals.CRM_connectionString);
            myConnection.Open();
            myCommand = new SqlCommand("", myConnection);
            myCommand.CommandText = "SELECT Sales_Stage FROM Prospect GROUP BY Sales_Stage";
            myReader = myCommand.ExecuteReader();
            // The stages follow a placeholder at index 0, which filters nothing.
            cmbSalesStage.Items.Add("Select a Stage");
            while (myReader.Read())
            {
                cmbSalesStage.Items.Add(myReader.GetValue(0));
            }
            myReader.Close();
            // Selecting the placeholder keeps the stage filter off, because LimitResults only
            // applies it for an index above 0.
            cmbSalesStage.SelectedIndex = 0;
            myConnection.Close();
            // On load the ID must exceed 3 characters or the company 4 before a search runs;
            // otherwise LimitResults(false) does nothing and the grid starts empty.
            if (this.txtCustomerID.Text.Length > 3 || this.txtCompanyName.Text.Length > 4)
            {
                this.LimitResults(true);
            }
            else
            {
                this.LimitResults(false);
            }
		}

        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.LimitResults(true);
        }

        /// <summary>
        /// Public entry for other code to rerun the search with the current filter values.
        /// </summary>
        public void executesearch()
        {
            this.LimitResults(true);
        }

        /// <summary>
        /// With RunYet false this returns at once and the grid keeps whatever it showed before.
        /// </summary>
        private void LimitResults(bool RunYet)
		{
			if(RunYet)
			{
                string strSql = "";
                try {
                    // ConnectionString can only be changed on a closed SqlConnection, and an
                    // earlier failed search can leave this shared connection open.
                    if (sqlConnMain.State == ConnectionState.Open)
                    {
                        sqlConnMain.Close();
                    }

                    string strType = "";
                    int numTypes = 0;
                    int n = 0;
                    // If no radio button is checked, numTypes stays 0, the loop is skipped and an
                    // empty table is bound.
                    if (radCustomers.Checked)
                    {
                        strType = "Cust";
                        sqlConnMain.ConnectionString = new Globals().getConnectionString();
                        numTypes = 1;
                    }
                    if (radProspects.Checked)
                    {
                        strType = "Prospect";
                        sqlConnMain.ConnectionString = new Globals().getCRMConnectionString();
                        numTypes = 1;
                    }
                    if (radBoth.Checked)
                    {
                        numTypes = 2;
                    }
                    // The name "Customers" matches dgStyleCustomer's MappingName, so the
                    // designer's column styles apply to whatever is filled in.
                    DataTable myTable = new DataTable("Customers");
                    // In Both mode the two passes fill the same table; Fill appends rows and adds
                    // missing columns, so 3 customers and 2 prospects give 5 rows.
                    for (n = 0; n < numTypes; n++)
                    {
                        if (numTypes == 2)
                        {
                            if (n == 0)
                            {
                                strType = "Cust";
                                sqlConnMain.ConnectionString = new Globals().getConnectionString();
                            }
                            else
                            {
                                strType = "Prospect";
                                sqlConnMain.ConnectionString = new Globals().getCRMConnectionString();
                            }
                        }
                        sqlConnMain.Open();
                        // Each row gets one note timestamp whose ExID is the customer ID as text,
                        // or 'P' plus the prospect ID (ID 42 gives 'P42'), plus a staff screen
                        // name and the type description aliased to the grid's usrUserTypeDesc
                        // column.
                        strSql = " SELECT " + strType + ".*, (SELECT TOP 1 ucn.NoteDateTime From OBTANIA.dbo.usrCustomerNotes ucn WHERE ucn.ExID=" + (strType == "Cust" ? "CAST(InCustID As varchar)" : "'P' + Cast(InProspectID As varchar)") + ") As LastUpdate , (SELECT TOP 1 * FROM (SELECT usc.ScreenName FROM Tordezo.dbo.usrStaffEmployees usc WHERE usc.ID=usrCheckedOutBy) DervidTbl) As UserCheckedOutBy, usrUserType.Description As usrUserTypeDesc ";
                        strSql += "FROM " + strType + ",usrUserType";
                        // This join and the accounting filter further down use the same
                        // CreateAccountingList test, so they have to change together.
                        if (strType == "Prospect" && CreateAccountingList() != "-12")
                        {
                            strSql += ",Prospect_Accounting_Details";
                        }
                        // The type join is the base condition; each filter below appends its own
                        // AND clause.
                        strSql += " WHERE usrUserTYpeID = usrUserType.ID";
                        SqlCommand mySelect = new SqlCommand("", sqlConnMain);
                        // The ID box searches CustID for customers and ProspectID for prospects,
                        // matching anywhere in the value, so "12" also finds "312".
                        if (txtCustomerID.Text != "" && strType == "Cust")
                        {
                            strSql = strSql + " AND CustID LIKE @CustID";
                            // User text travels as a parameter value rather than SQL text, though
                            // % and _ typed into a box still act as LIKE wildcards.
                            mySelect.Parameters.AddWithValue("@CustID", "%" + txtCustomerID.Text + "%");
                        }
                        else
                        {
                            if (txtCustomerID.Text != "")
                            {
                                strSql = strSql + " AND ProspectID LIKE @ProspectID";
                                mySelect.Parameters.AddWithValue("@ProspectID", "%" + txtCustomerID.Text + "%");
                            }
                        }
                        if (txtCompanyName.Text != "")
                        {
                            strSql = strSql + " AND Name Like @Name";
                            mySelect.Parameters.AddWithValue("@Name", "%" + txtCompanyName.Text + "%");
                        }
                        if (txtContact.Text != "")
                        {
                            strSql = strSql + " AND Contact Like @Contact";
                            mySelect.Parameters.AddWithValue("@Contact", "%" + txtContact.Text + "%");
                        }
                        if (txtCity.Text != "")
                        {
                            strSql = strSql + " AND City Like @City";
                            mySelect.Parameters.AddWithValue("@City", "%" + txtCity.Text + "%");
                        }
                        if (txtState.Text != "")
                        {
                            strSql = strSql + " AND Area Like @Area";
                            mySelect.Parameters.AddWithValue("@Area", "%" + txtState.Text + "%");
                        }
                        if (txtPhone.Text != "")
                        {
                            strSql = strSql + " AND Tel1 Like @Tel1";
                            mySelect.Parameters.AddWithValue("@Tel1", "%" + txtPhone.Text + "%");
                        }
                        if (txtFax.Text != "")
                        {
                            strSql = strSql + " AND Fax Like @Fax";
                            mySelect.Parameters.AddWithValue("@Fax", "%" + txtFax.Text + "%");
                        }
                        if (txtPostalCode.Text != "")
                        {
                            strSql = strSql + " AND Zip Like @Zip";
                            mySelect.Parameters.AddWithValue("@Zip", "%" + txtPostalCode.Text + "%");
                        }
                        // Only the first two characters of the chosen item are matched:
                        // "CAN:Canada" gives "CA", "US:United States" gives "US".
                        if (cmbCountry.SelectedIndex > 0)
                        {
                            strSql = strSql + " AND Cntry LIKE @Cntry";
                            mySelect.Parameters.AddWithValue("@Cntry", "%" + cmbCountry.Text.Substring(0, 2) + "%");
                        }
                        if (cmbUserType.SelectedIndex > 0)
                        {
                            // The list position is written into the SQL as the type ID; choosing
                            // item 3 adds "usrUserTypeID = 3".
                            strSql = strSql + " AND usrUserTypeID = " + cmbUserType.SelectedIndex + " ";
                        }
                        if (cmbStatus.SelectedIndex > 0)
                        {
                            // "Active" (index 1) becomes CustInactive = 0 and "Inactive" (index 2)
                            // becomes 1.
                            strSql = strSql + " AND CustInactive = " + (cmbStatus.SelectedIndex - 1) + " ";
                        }
                        if (txtEmail.Text != "")
                        {
                            strSql = strSql + " AND Email Like @Email ";
                            mySelect.Parameters.AddWithValue("@Email", "%" + txtEmail.Text + "%");
                        }
                        // The reseller filter applies to customer searches only.
                        if (strType == "Cust" && txtReseller.Text != "")
                        {
                            strSql = strSql + " AND usrReseller Like @Reseller ";
                            mySelect.Parameters.AddWithValue("@Reseller", "%" + txtReseller.Text + "%");
                        }
                        if (txtAddress.Text != "")
                        {
                            strSql = strSql + " AND Addr1 Like @Addr1 ";
                            mySelect.Parameters.AddWithValue("@Addr1", "%" + txtAddress.Text + "%");
                        }
                        if (strType == "Prospect" && cmbSalesStage.SelectedIndex > 0)
                        {
                            strSql = strSql + " AND Sales_Stage Like @SalesStage ";
                            // The pattern has no trailing %, so it matches stages that end with
                            // the chosen text.
                            mySelect.Parameters.AddWithValue("@SalesStage", "%" + cmbSalesStage.Text);
                        }
                        // The interest list has no placeholder, so any selected item, index 0
                        // included, filters the search.
                        if (strType == "Prospect" && cmbSrchIntrst.SelectedIndex >= 0)
                        {
                            strSql = strSql + " AND Interest Like @Interest ";
                            mySelect.Parameters.AddWithValue("@Interest", "%" + cmbSrchIntrst.Text);
                        }
                        if (strType == "Prospect" && CreateAccountingList() != "-12")
                        {
                            strSql = strSql + " AND InProspectID = ID_Prospect and ID_Accounting_Software = ANY (SELECT ID FROM Accounting_Softwares where Accounting_Softwares.Name in (" + CreateAccountingList() + "))";
                        }

                        // The adapter's empty command is replaced by the parameterised one; the
                        // connection is already open, so Fill leaves it open for the Close below.
                        SqlDataAdapter myAdapter = new SqlDataAdapter("", sqlConnMain);
                        mySelect.CommandText = strSql;
                        myAdapter.SelectCommand = mySelect;
                        myAdapter.Fill(myTable);

                        // Set after each pass, so in Both mode it ends showing the combined total.
                        label12.Text = "# Of Records " + myTable.Rows.Count + "";
                        this.panel1.Show();
                        sqlConnMain.Close();
                    }
                       
					// Bind the Results. The grid is read-only, so its view takes no new row; Mono's
					// DataGrid would otherwise edit a first row that an empty result lacks. Rows
					// selected in the earlier result are let go first: Mono's DataGrid keeps their
					// numbers, and its next mouse-down walks them past the end of a shorter result.
					myTable.DefaultView.AllowNew = false;
					DataTable shown = dgSearchResults.DataSource as DataTable;
					for (int row = 0; shown != null && row < shown.Rows.Count; row++)
						if (dgSearchResults.IsSelected(row)) dgSearchResults.UnSelect(row);
					dgSearchResults.DataSource = myTable;
				}
                catch (Exception) {
                    // The SQL built so far is shown, and the exception is rethrown unchanged;
                    // sqlConnMain may stay open, which the next call handles by closing it first.
                    MessageBox.Show("Error: " + strSql);
                    throw;
                }
			}
		}

		/// <summary>
		/// Doubles each single quote for use inside a quoted SQL literal, so "O'Neil" becomes
		/// "O''Neil".
		/// </summary>
		private string FormatForSQL(string text)
		{
			return (text.Replace("'","''"));
		}

        private void LoadSoftwares()
        {
        }

        private void softwareSelectedChanged(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adds each distinct Interest value from the CRM database to cmbSrchIntrst; the caller
        /// clears the list first so repeated calls do not duplicate entries.
        /// </summary>
        private void GoPopulateIntCmbo(ComboBox MyCombo)
        {
            SqlConnection myConnection = new SqlConnection(Globals.CRM_connectionString);
            SqlCommand myCommand = new SqlCommand("", myConnection);
            myCommand.CommandText = "SELECT Interest FROM Prospect GROUP BY Interest ";
            myConnection.Open();
            SqlDataReader myReader = myCommand.ExecuteReader();
            while (myReader.Read())
            {
                cmbSrchIntrst.Items.Add(myReader.GetValue(0));
            }
            myReader.Close();
            myConnection.Close();
        }

        private String CreateAccountingList()
        {
            
                return "";
        }

        //control stuff below
        private void txtFieldChanged(object sender, EventArgs e)
        {
            // Each keystroke re-queries once company or ID text is longer than two characters
            // ("Acm" runs, "Ac" does not); below that the grid keeps its last results.
            if (this.txtCompanyName.Text.Length > 2 || this.txtCustomerID.Text.Length > 2)
            {
                this.LimitResults(true);
            }
            else
            {
                this.LimitResults(false);
            }
        }

        /// <summary>
        /// Exposes the grid so callers can read the selected row's cells.
        /// </summary>
        public DataGrid getSearchResultGrid()
        {
            return this.dgSearchResults;
        }
        /// <summary>
        /// Tells whether grid row i is a customer; in Both mode a prospect row has no CustId, so
        /// column 0 reads DBNull, which prints as "" and gives false.
        /// </summary>
        public Boolean getCustomersSelected(int i)
        {
            if (radCustomers.Checked) return true;
            if (radProspects.Checked) return false;
            if (dgSearchResults[i, 0].ToString() == "" || dgSearchResults[i, 0] == null) return false;
            return true;
        }

        /// <summary>
        /// A height of 25 marks the collapsed tab strip; clicking expands it by 30 pixels per
        /// software row plus 90 (one row gives 120), and any other height collapses it.
        /// </summary>
        private void tabControl_MouseClick(object sender, MouseEventArgs e)
        {
            if (tabControl.Height == 25)
            {
                tabControl.Height = 30 * tableSoftwares.RowCount + 90;
            }
            else
            {
                tabControl.Height = 25;
            }
        }

        /// <summary>
        /// CheckedChanged fires when the button is checked or unchecked, so this runs on both
        /// transitions.
        /// </summary>
        private void radProspects_CheckedChanged(object sender, EventArgs e)
        {
            this.tabControl.Visible = true;

            // Reruns the search against the newly chosen table only when the ID has at least 3
            // characters.
            if (this.txtCustomerID.Text.Length < 3)
                this.LimitResults(false);
            else
                this.LimitResults(true);

            this.label13.Visible = true;
            this.cmbSrchIntrst.Visible = true;
            // Cleared before refilling so that switching back and forth does not stack duplicate
            // interests.
            this.cmbSrchIntrst.Items.Clear();
            GoPopulateIntCmbo(cmbSrchIntrst);
        }

        private void radCustomers_CheckedChanged(object sender, EventArgs e)
        {
            this.tabControl.Visible = false;
            this.label13.Visible = false;
            this.cmbSrchIntrst.Visible = false;

            // Same threshold as the prospect toggle: 3 or more ID characters rerun the search.
            if (this.txtCustomerID.Text.Length < 3)
                this.LimitResults(false);
            else
                this.LimitResults(true);

        }

        private void Records_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        private void cmbSrchIntrst_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing an interest searches immediately with all current filters.
            this.LimitResults(true);
        }
	}
}
