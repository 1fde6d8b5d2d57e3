/*
 * Lets an employee work through a custom report over a batch of customers. It builds one question
 * per report field from the report definition. It claims up to ten matching customers at a time by
 * marking them checked out to the current employee, and records each customer's answers. All
 * database work goes through the MDI parent's shared connection, which most handlers open if it is
 * closed. The customers array and the list box on the right are kept in the same order, because a
 * double-click on the list is resolved by index into the array. Submitting writes a completion row
 * and the answers in one transaction, then releases the customer and clears the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using DorraTecDLL.Business;
using DorraTecDLL.Data;

namespace VeldeRex
{
	/// <summary>
	/// Summary description for CustomReportFrm.
	/// </summary>
	public class CustomReportFrm : Form
	{
		/// <summary>
		/// The report definition that drives the dynamic question controls. Its ID is written with
		/// every completion and response row.
		/// </summary>
		private DorraTecDLL.Business.CustomReport _Report;
		private Label lblReportName;
		private Button btnSubmit;
		private Button btnClear;
		private Button btnCancel;
		private Label lblCustomerHeader;
		private TextBox txtCustomerID;
		private Panel pnlReportFields;
		private SqlConnection sqlConnMain;
		/// <summary>
		/// Dynamic controls in the order they were queued: for each field, its answer panel and
		/// then its label, with the last field first. Submit, Clear and the resize handler search
		/// this array, not the panel's Controls.
		/// </summary>
		private System.Windows.Forms.Control[] questControls;
        private Button btnSelect;
        /// <summary>
        /// The MDI parent cast to frmMain; it supplies the current employee, the current-customer
        /// slot and the search window.
        /// </summary>
        private frmMain myParent;
        /// <summary>
        /// The customer shown in the header boxes and answered by Submit. Null means none is
        /// selected, and Submit then refuses.
        /// </summary>
        private DorraTecDLL.Business.Customer cust;
        private CheckBox chkIsComplete;
        /// <summary>
        /// Customers checked out to this employee in this window, in the same order as the entries
        /// of lstMyCustomers. The double-click handler indexes this array by the list's selected
        /// index, so both must change together.
        /// </summary>
        private DorraTecDLL.Business.Customer[] customers;
        private Button btnGetMoreCustomers;
        private ListBox lstMyCustomers;
        private Label label1;
        private TextBox txtContact;
        private TextBox txtCompanyName;
        private TextBox txtPhone;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox txtExt;
        private Label label5;
        private ContextMenu contextMenu1;
        private MenuItem menuItem1;
        private CheckBox chkSkipCustomer;
        private CheckBox chkCallBack;
        /// <summary>
        /// Search window obtained from the main form. The Select button wires its grid's
        /// double-click to this form's handler.
        /// </summary>
        private SearchUsersFrm searchUser;
        private System.ComponentModel.Container components = null;
        private CheckBox chkAcclaim;
        private CheckBox chkPlatinum;
        private CheckBox chkClarity;
        private CheckBox chkEndUser;
        private CheckBox chkReseller;
        private CheckBox chkActive;
        private CheckBox chkInactive;
        private ListBox lstProvinces;
        private CheckBox chkProductActive;

        public CustomReportFrm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            this._Report = new CustomReport();
		}

        /// <summary>
        /// The parent is cast to frmMain, so any other parent type throws InvalidCastException
        /// here.
        /// </summary>
        public CustomReportFrm(Form mdiParent)
        {
            InitializeComponent();
            this.MdiParent = mdiParent;
            this._Report = new CustomReport();
            this.myParent = (frmMain)mdiParent;
        }

		/// <summary>
		/// Builds the question area from the report. Each field with more than one option becomes a
		/// row of radio buttons and any other field a single text box. Each answer control sits
		/// inside a panel named pnl plus the field code, which Submit later looks up by name.
		/// </summary>
		public CustomReportFrm(Form mdiParent, CustomReport report)
		{
			InitializeComponent();

            this.MdiParent = mdiParent;
            this.myParent = (frmMain)mdiParent;
            // Both growable arrays start empty so that addControl and addCustomer can read their
            // Length.
            questControls = new System.Windows.Forms.Control[0];
            customers = new DorraTecDLL.Business.Customer[0];
			this._Report = report;
			lblReportName.Text = _Report.getReportName();

			//create the dynamic reportfields on that panel for the user response
            
			for(int i=_Report.getFields().Length()-1;i>=0;i--)
			{
				// Fields are walked from last to first, and each answer panel is queued before its
				// label. With Dock Top, the control added last docks nearest the top. Once the
				// queue is added in order below, the first field's label sits at the very top with
				// its answers under it, and the fields read in report order.
				ReportField rf = _Report.getFields().getFieldByIndex(i);
				Label qLabel = new Label();
				qLabel.Name = "lbl" + rf.getName();
				qLabel.Text = rf.getName();
				qLabel.Dock = DockStyle.Top;
				qLabel.BackColor = Color.LightBlue;
				qLabel.Height = 20;
				qLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));

				// A field with two or more options is answered by picking one radio button; a
				// field with one or no options gets free text.
				if(rf.getOptions().Length() > 1)
				{
					Panel rfPanel = new Panel();
					rfPanel.Dock = DockStyle.Top;
					rfPanel.BorderStyle = BorderStyle.Fixed3D;
					rfPanel.Height = 20;
					rfPanel.Name = "pnl" + rf.getCode();

					// Options are added last to first. With Dock Left, the control added last sits
					// furthest left, so the options read left to right in their listed order.
					for(int j = rf.getOptions().Length()-1; j >=0; j--)
					{
						ReportFieldOption rfo = rf.getOptions().getOptionByIndex(j);
						RadioButton qField = new RadioButton();
						qField.Name = "chk" + rfo.getID(); 
						qField.Text = rfo.getOption();
						qField.Dock = DockStyle.Left;
						// Width is a rough fit to the caption: seven pixels per character plus 25.
						// A three-letter option therefore gets 3*7+25 = 46 pixels.
						qField.Width = (rfo.getOption()).Length*7 + 25;
                        rfPanel.Controls.Add(qField);
					}
					addControl(rfPanel);
				}
				else
				{
					TextBox qField = new TextBox();
					// The text box is sized to the question panel's width here and again on every
					// resize by the SizeChanged handler.
					qField.Name = "txt" + rf.getCode();
					qField.Width = this.pnlReportFields.Width;
					Panel txtPanel = new Panel();
					txtPanel.Name = "pnl" + rf.getCode();
					txtPanel.Dock = DockStyle.Top;
					txtPanel.BorderStyle = BorderStyle.Fixed3D;
                    txtPanel.Height = 20;
                    txtPanel.Controls.Add(qField);
					addControl(txtPanel);
				}
				addControl(qLabel);
			}

			// Once more than ten controls have been added, the form grows 20 pixels for each
			// further control, but only while the main window stays more than 50 pixels taller
			// than this form. For example, with 14 queued controls and room to spare, it grows by
			// 4 × 20 = 80 pixels.
			int controlCount=0;
            foreach (Control c in questControls)
            {
                controlCount++;
                this.pnlReportFields.Controls.Add(c);
                if (myParent.Height > this.Height + 50 && controlCount > 10) this.Height = this.Height + 20;
            }
		}

        /// <summary>
        /// Replaces the batch with up to ten customers from Cust that this employee may work on,
        /// narrowed by the filter controls on the right, and checks each one out to the current
        /// employee. The list box and the array are both reset first so their indexes stay aligned.
        /// </summary>
        public void CreateCustomerList()
        {
            lstMyCustomers.Items.Clear();
            customers = new DorraTecDLL.Business.Customer[0];
            // Set when this method opened the shared connection, so that it closes it again at the
            // end and leaves an already open one alone.
            bool needClose = false;

            if (((frmMain)MdiParent).sqlConnMain.State != ConnectionState.Open)
            {
                needClose = true;
                ((frmMain)MdiParent).sqlConnMain.Open();
            }
            SqlCommand command = new SqlCommand("", ((frmMain)MdiParent).sqlConnMain);
            // A customer is eligible in three cases. It is not checked out and has a
            // usrCustomerRptComplete row for this employee that is neither complete nor skipped.
            // It is not checked out and has no such row at all. Or it is already checked out to
            // this employee.
            command.CommandText = "select TOP 10 c.CustID from Cust c WHERE (1=1) " +
                "AND ((c.InCustID = ANY (SELECT ExID From usrCustomerRptComplete WHERE IsComplete=0 and SkippedCustomer=0 and ID_EMP=" +
                myParent.getCurrentEmployee().getEmployeeID() +
                " UNION (SELECT -1 As ExID)) AND c.usrCheckedOutBy is null) " +
                "or (NOT c.InCustID = ANY (SELECT ExID FROM usrCustomerRptComplete UNION (SELECT -1 As ExID)) AND c.usrCheckedOutBy is null) " +
                "or (c.usrCheckedOutBy=" + this.myParent.getCurrentEmployee().getEmployeeID() +"))";

            // When neither type box is ticked, no type condition is added, so every type passes;
            // the same holds for the active and inactive pair below. The end-user box maps to
            // usrUserTypeID 1 and the reseller box to 2.
            if (this.chkEndUser.Checked && this.chkReseller.Checked)
            {
                command.CommandText = command.CommandText + " AND ((c.usrUserTypeID = 1) or (c.usrUserTypeID = 2))";
            }
            else if (this.chkEndUser.Checked)
            {
                command.CommandText = command.CommandText + " AND (c.usrUserTypeID = 1)";
            }
            else if (this.chkReseller.Checked)
            {
                command.CommandText = command.CommandText + " AND (c.usrUserTypeID = 2)";
            }

            if (this.chkActive.Checked && this.chkInactive.Checked)
            {
                command.CommandText = command.CommandText + " AND ((c.CustInactive = 0) or c.CustInactive = 1)";
            }
            else if (this.chkInactive.Checked)
            {
                command.CommandText = command.CommandText + " AND ((c.CustInactive = 1))";
            }
            else if (this.chkActive.Checked)
            {
                command.CommandText = command.CommandText + " AND ((c.CustInactive = 0))";
            }

            

            // Product filters are ORed inside a group seeded with the always-false (1=0), so each
            // ticked box can simply append OR plus its clause. A customer matches a product when
            // it has a usrCustomerProducts row for an item whose description contains that name.
            // The row's expiry must be after now when Product Active is ticked and before now
            // otherwise.
            if (chkAcclaim.Checked || chkPlatinum.Checked || chkClarity.Checked)
            {
                command.CommandText = command.CommandText + " AND ((1=0) ";
                if (chkAcclaim.Checked)
                {
                    command.CommandText = command.CommandText +
                        "OR (InCustID = ANY (SELECT ExID FROM usrCustomerProducts WHERE ProductID = ANY " +
                            "(SELECT InItemID FROM Item WHERE Descr1 Like '%Acclaim%')";
                            if (this.chkProductActive.Checked)
                            {
                                command.CommandText = command.CommandText + "AND ExpiryDate > GetDate()))";
                            }
                            else
                            {
                                command.CommandText = command.CommandText + "AND ExpiryDate < GetDate()))";
                            }
                }
                if (chkPlatinum.Checked)
                {
                    command.CommandText = command.CommandText +
                        "OR (InCustID = ANY (SELECT ExID FROM usrCustomerProducts WHERE ProductID = ANY " +
                            "(SELECT InItemID FROM Item WHERE Descr1 Like '%Platinum%')";
                            if (this.chkProductActive.Checked)
                            {
                                command.CommandText = command.CommandText + "AND ExpiryDate > GetDate())) ";
                            }
                            else
                            {
                                command.CommandText = command.CommandText + "AND ExpiryDate < GetDate())) ";
                            }
                }
                if (chkClarity.Checked)
                {
                    command.CommandText = command.CommandText +
                        "OR (InCustID = ANY (SELECT ExID FROM usrCustomerProducts WHERE ProductID = ANY " +
                            "(SELECT InItemID FROM Item WHERE Descr1 Like '%Clarity%')";
                            if (this.chkProductActive.Checked)
                            {
                                command.CommandText = command.CommandText + "AND ExpiryDate > GetDate()))";
                            }
                            else
                            {
                                command.CommandText = command.CommandText + "AND ExpiryDate < GetDate()))";
                            }
                }
                command.CommandText = command.CommandText + ")";
            }


            // Each selected entry reads like 'AB: XY', as built by the Load handler, so the text
            // before the first colon is the area. Areas are bound as @area0, @area1 and so on. No
            // selection means no area condition.
            if (this.lstProvinces.SelectedItems.Count > 0)
            {
                command.CommandText = command.CommandText + " AND ((1=0) ";
                int areaIndex = 0;
                foreach (object o in this.lstProvinces.SelectedItems)
                {
                    command.CommandText = command.CommandText + "OR (Area = @area" + areaIndex + ") ";
                    command.Parameters.AddWithValue("@area" + areaIndex, o.ToString().Substring(0, o.ToString().IndexOf(":")));
                    areaIndex++;
                }
                command.CommandText = command.CommandText + ")";
            }
            
            System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader();
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    addCustomer(new Customer(reader.GetString(0)));
                }
            }
            // The reader must be closed before the loop below reuses the same connection to load
            // and save customers. SqlClient allows only one open reader per connection unless
            // multiple active result sets are enabled.
            reader.Close();
            // Each ID-only entry is swapped for the fully loaded customer, marked checked out to
            // the current employee and saved. Its ID is then listed, which keeps list and array
            // aligned.
            for (int i = 0; i < customers.Length; i++)
            {
                customers[i] = new CustomerDM().LoadCustomer(customers[i], ((frmMain)MdiParent).sqlConnMain);
                customers[i].setCheckedOutBy(myParent.getCurrentEmployee().getEmployeeID());
                customers[i].Save(((frmMain)MdiParent).sqlConnMain);
                lstMyCustomers.Items.Add(customers[i].getCustomerID());

            }
            if (needClose)
            {
                ((frmMain)MdiParent).sqlConnMain.Close();
            }
        }

        /// <summary>
        /// Returns SQL text for a derived table aliased ucrc: every row of usrCustomerRptComplete
        /// plus one placeholder row with ExID -1. The placeholder's eight columns must match the
        /// table's columns in count and order for the UNION to run.
        /// </summary>
        public string getCustomerTableForSearching()
        {
            return "(SELECT * FROM usrCustomerRptComplete ucrc UNION (SELECT '' As ID, '' As DynaStamp, -1 As ExID, -1 As ID_Report, -1 As ID_EMP, 0 As IsComplete, " + 
                "GETDATE() As CompletionDate, 0 As SkippedCustomer)) As ucrc";
        }

		/// <summary>
		/// Appends by copying into a new array one longer, so each call costs time proportional to
		/// the queue length. The order of calls is the order in which the constructor later adds
		/// the controls to the panel.
		/// </summary>
		public void addControl(Control newControl)
		{
			Control[] myNewArray = questControls;
			questControls = new Control[myNewArray.Length + 1];
			for(int i=0;i<myNewArray.Length;i++)
			{
				questControls[i] = myNewArray[i];
			}
			questControls[questControls.Length-1] = newControl;
		}

        /// <summary>
        /// Same grow-by-copy append as addControl. Callers add the matching list box entry right
        /// after, so the indexes stay aligned.
        /// </summary>
        public void addCustomer(Customer newCustomer)
        {
            
            Customer[] myNewArray = customers;
            customers = new DorraTecDLL.Business.Customer[customers.Length + 1];
            for (int i = 0; i < myNewArray.Length; i++)
            {
                customers[i] = myNewArray[i];
            }
            customers[customers.Length - 1] = newCustomer;
        }

        /// <summary>
        /// Linear search by the customer ID string, where string == compares by value. Throws when
        /// no customer in the batch matches.
        /// </summary>
        public DorraTecDLL.Business.Customer getCustomerByCustID(string CustID)
        {
            foreach (DorraTecDLL.Business.Customer cust in customers)
            {
                if (cust.getCustomerID() == CustID) return cust;
            }
            throw new Exception("This is a temporary Exception, replace later");
        }

        /// <summary>
        /// Matches on the internal customer ID rather than on the object, so a separately loaded
        /// copy of the same customer is still found. Returns -1 when absent.
        /// </summary>
        public int getCustomerIndex(DorraTecDLL.Business.Customer findCustomer)
        {
            for (int i = 0; i < customers.Length; i++)
            {
                if (customers[i].getInCustomerID() == findCustomer.getInCustomerID())
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Releases the checkout by saving -1 first, so the database is updated even when the
        /// customer is not in the batch. The removal copies around the index: removing B from [A,
        /// B, C] copies A, then C into slot 1, giving [A, C]. The list box entry is removed by its
        /// ID text.
        /// </summary>
        public void removeCustomerFromList(Customer remCustomer)
        {
            remCustomer.setCheckedOutBy(-1);
            // Opened here if needed and left open afterwards.
            if (((frmMain)MdiParent).sqlConnMain.State != ConnectionState.Open)
            {
                ((frmMain)MdiParent).sqlConnMain.Open();
            }
            remCustomer.Save(((frmMain)MdiParent).sqlConnMain);
            DorraTecDLL.Business.Customer[] myNewArray = customers;
            int customerIndex = getCustomerIndex(remCustomer);
            // A customer no longer in the batch has nothing to drop.
            if (customerIndex == -1) return;
            customers = new DorraTecDLL.Business.Customer[customers.Length - 1];
            for (int i = 0; i < customerIndex; i++)
            {
                customers[i] = myNewArray[i];
            }
            for (int i = (customerIndex + 1); i < myNewArray.Length; i++)
            {
                customers[i - 1] = myNewArray[i];
            }
            lstMyCustomers.Items.Remove(remCustomer.getCustomerID());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                // The search screen outlives this form, so its grid lets go of this form's handler.
                if (searchUser != null)
                    searchUser.getSearchResultGrid().DoubleClick -= new EventHandler(this.searchUsers_dgSearchResults_DoubleClick);
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSubmit = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblReportName = new System.Windows.Forms.Label();
            this.lblCustomerHeader = new System.Windows.Forms.Label();
            this.txtCustomerID = new System.Windows.Forms.TextBox();
            this.pnlReportFields = new System.Windows.Forms.Panel();
            this.sqlConnMain = new System.Data.SqlClient.SqlConnection();
            this.btnSelect = new System.Windows.Forms.Button();
            this.chkIsComplete = new System.Windows.Forms.CheckBox();
            this.lstMyCustomers = new System.Windows.Forms.ListBox();
            this.btnGetMoreCustomers = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtContact = new System.Windows.Forms.TextBox();
            this.txtCompanyName = new System.Windows.Forms.TextBox();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtExt = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.chkSkipCustomer = new System.Windows.Forms.CheckBox();
            this.chkCallBack = new System.Windows.Forms.CheckBox();
            this.chkAcclaim = new System.Windows.Forms.CheckBox();
            this.chkPlatinum = new System.Windows.Forms.CheckBox();
            this.chkClarity = new System.Windows.Forms.CheckBox();
            this.chkEndUser = new System.Windows.Forms.CheckBox();
            this.chkReseller = new System.Windows.Forms.CheckBox();
            this.chkActive = new System.Windows.Forms.CheckBox();
            this.chkInactive = new System.Windows.Forms.CheckBox();
            this.lstProvinces = new System.Windows.Forms.ListBox();
            this.chkProductActive = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnSubmit
            // 
            this.btnSubmit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSubmit.Location = new System.Drawing.Point(520, 352);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(75, 23);
            this.btnSubmit.TabIndex = 0;
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.Location = new System.Drawing.Point(616, 352);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 2;
            this.btnClear.Text = "Clear Fields";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(712, 352);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblReportName
            // 
            this.lblReportName.Location = new System.Drawing.Point(80, 8);
            this.lblReportName.Name = "lblReportName";
            this.lblReportName.Size = new System.Drawing.Size(432, 23);
            this.lblReportName.TabIndex = 4;
            this.lblReportName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblCustomerHeader
            // 
            this.lblCustomerHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCustomerHeader.Location = new System.Drawing.Point(16, 40);
            this.lblCustomerHeader.Name = "lblCustomerHeader";
            this.lblCustomerHeader.Size = new System.Drawing.Size(64, 16);
            this.lblCustomerHeader.TabIndex = 5;
            this.lblCustomerHeader.Text = "Customer";
            // 
            // txtCustomerID
            // 
            this.txtCustomerID.Location = new System.Drawing.Point(80, 36);
            this.txtCustomerID.Name = "txtCustomerID";
            this.txtCustomerID.Size = new System.Drawing.Size(112, 20);
            this.txtCustomerID.TabIndex = 6;
            // 
            // pnlReportFields
            // 
            this.pnlReportFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.pnlReportFields.AutoScroll = true;
            this.pnlReportFields.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlReportFields.Location = new System.Drawing.Point(8, 96);
            this.pnlReportFields.Name = "pnlReportFields";
            this.pnlReportFields.Size = new System.Drawing.Size(552, 248);
            this.pnlReportFields.TabIndex = 8;
            // 
            // sqlConnMain
            // 
            this.sqlConnMain.FireInfoMessageEventOnUserErrors = false;
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(198, 34);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(24, 23);
            this.btnSelect.TabIndex = 7;
            this.btnSelect.Text = "S";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // chkIsComplete
            // 
            this.chkIsComplete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkIsComplete.Checked = true;
            this.chkIsComplete.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIsComplete.Enabled = false;
            this.chkIsComplete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkIsComplete.Location = new System.Drawing.Point(200, 352);
            this.chkIsComplete.Name = "chkIsComplete";
            this.chkIsComplete.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkIsComplete.Size = new System.Drawing.Size(272, 24);
            this.chkIsComplete.TabIndex = 9;
            this.chkIsComplete.Text = "?Is this report 100% complete for this user";
            this.chkIsComplete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lstMyCustomers
            // 
            this.lstMyCustomers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lstMyCustomers.Location = new System.Drawing.Point(568, 56);
            this.lstMyCustomers.Name = "lstMyCustomers";
            this.lstMyCustomers.Size = new System.Drawing.Size(120, 199);
            this.lstMyCustomers.TabIndex = 10;
            this.lstMyCustomers.DoubleClick += new System.EventHandler(this.lstMyCustomers_DoubleClick);
            this.lstMyCustomers.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstMyCustomers_MouseDown);
            // 
            // btnGetMoreCustomers
            // 
            this.btnGetMoreCustomers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGetMoreCustomers.Location = new System.Drawing.Point(568, 264);
            this.btnGetMoreCustomers.Name = "btnGetMoreCustomers";
            this.btnGetMoreCustomers.Size = new System.Drawing.Size(120, 23);
            this.btnGetMoreCustomers.TabIndex = 11;
            this.btnGetMoreCustomers.Text = "Get More Customers";
            this.btnGetMoreCustomers.Click += new System.EventHandler(this.btnGetMoreCustomers_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(568, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 32);
            this.label1.TabIndex = 12;
            this.label1.Text = "My Customers to Question";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtContact
            // 
            this.txtContact.Location = new System.Drawing.Point(80, 64);
            this.txtContact.Name = "txtContact";
            this.txtContact.Size = new System.Drawing.Size(152, 20);
            this.txtContact.TabIndex = 13;
            // 
            // txtCompanyName
            // 
            this.txtCompanyName.Location = new System.Drawing.Point(336, 35);
            this.txtCompanyName.Name = "txtCompanyName";
            this.txtCompanyName.Size = new System.Drawing.Size(200, 20);
            this.txtCompanyName.TabIndex = 14;
            // 
            // txtPhone
            // 
            this.txtPhone.Location = new System.Drawing.Point(336, 64);
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(120, 20);
            this.txtPhone.TabIndex = 15;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(240, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 16);
            this.label2.TabIndex = 16;
            this.label2.Text = "Company Name:";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(16, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 16);
            this.label3.TabIndex = 17;
            this.label3.Text = "Contact";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(240, 68);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 16);
            this.label4.TabIndex = 18;
            this.label4.Text = "Phone";
            // 
            // txtExt
            // 
            this.txtExt.Location = new System.Drawing.Point(496, 64);
            this.txtExt.Name = "txtExt";
            this.txtExt.Size = new System.Drawing.Size(40, 20);
            this.txtExt.TabIndex = 19;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(467, 67);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(26, 16);
            this.label5.TabIndex = 20;
            this.label5.Text = "Ext.";
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "Skip Customer";
            // 
            // chkSkipCustomer
            // 
            this.chkSkipCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkSkipCustomer.Location = new System.Drawing.Point(568, 296);
            this.chkSkipCustomer.Name = "chkSkipCustomer";
            this.chkSkipCustomer.Size = new System.Drawing.Size(104, 16);
            this.chkSkipCustomer.TabIndex = 21;
            this.chkSkipCustomer.Text = "Skip Customer";
            // 
            // chkCallBack
            // 
            this.chkCallBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkCallBack.Location = new System.Drawing.Point(568, 320);
            this.chkCallBack.Name = "chkCallBack";
            this.chkCallBack.Size = new System.Drawing.Size(104, 16);
            this.chkCallBack.TabIndex = 22;
            this.chkCallBack.Text = "Call Back";
            // 
            // chkAcclaim
            // 
            this.chkAcclaim.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkAcclaim.Checked = true;
            this.chkAcclaim.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAcclaim.Location = new System.Drawing.Point(704, 136);
            this.chkAcclaim.Name = "chkAcclaim";
            this.chkAcclaim.Size = new System.Drawing.Size(72, 16);
            this.chkAcclaim.TabIndex = 23;
            this.chkAcclaim.Text = "Acclaim";
            // 
            // chkPlatinum
            // 
            this.chkPlatinum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkPlatinum.Checked = true;
            this.chkPlatinum.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPlatinum.Location = new System.Drawing.Point(704, 160);
            this.chkPlatinum.Name = "chkPlatinum";
            this.chkPlatinum.Size = new System.Drawing.Size(72, 16);
            this.chkPlatinum.TabIndex = 24;
            this.chkPlatinum.Text = "Platinum";
            // 
            // chkClarity
            // 
            this.chkClarity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkClarity.Checked = true;
            this.chkClarity.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkClarity.Location = new System.Drawing.Point(704, 184);
            this.chkClarity.Name = "chkClarity";
            this.chkClarity.Size = new System.Drawing.Size(72, 16);
            this.chkClarity.TabIndex = 25;
            this.chkClarity.Text = "Clarity";
            // 
            // chkEndUser
            // 
            this.chkEndUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkEndUser.Checked = true;
            this.chkEndUser.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEndUser.Location = new System.Drawing.Point(704, 24);
            this.chkEndUser.Name = "chkEndUser";
            this.chkEndUser.Size = new System.Drawing.Size(72, 16);
            this.chkEndUser.TabIndex = 26;
            this.chkEndUser.Text = "End User";
            // 
            // chkReseller
            // 
            this.chkReseller.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkReseller.Checked = true;
            this.chkReseller.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkReseller.Location = new System.Drawing.Point(704, 48);
            this.chkReseller.Name = "chkReseller";
            this.chkReseller.Size = new System.Drawing.Size(72, 16);
            this.chkReseller.TabIndex = 27;
            this.chkReseller.Text = "Resellers";
            // 
            // chkActive
            // 
            this.chkActive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkActive.Checked = true;
            this.chkActive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkActive.Location = new System.Drawing.Point(704, 80);
            this.chkActive.Name = "chkActive";
            this.chkActive.Size = new System.Drawing.Size(80, 16);
            this.chkActive.TabIndex = 28;
            this.chkActive.Text = "Active";
            // 
            // chkInactive
            // 
            this.chkInactive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkInactive.Checked = true;
            this.chkInactive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInactive.Location = new System.Drawing.Point(704, 104);
            this.chkInactive.Name = "chkInactive";
            this.chkInactive.Size = new System.Drawing.Size(88, 16);
            this.chkInactive.TabIndex = 29;
            this.chkInactive.Text = "InActive";
            // 
            // lstProvinces
            // 
            this.lstProvinces.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstProvinces.Location = new System.Drawing.Point(704, 256);
            this.lstProvinces.Name = "lstProvinces";
            this.lstProvinces.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lstProvinces.Size = new System.Drawing.Size(88, 82);
            this.lstProvinces.TabIndex = 30;
            // 
            // chkProductActive
            // 
            this.chkProductActive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkProductActive.Checked = true;
            this.chkProductActive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkProductActive.Location = new System.Drawing.Point(704, 216);
            this.chkProductActive.Name = "chkProductActive";
            this.chkProductActive.Size = new System.Drawing.Size(96, 16);
            this.chkProductActive.TabIndex = 31;
            this.chkProductActive.Text = "Product Active";
            // 
            // CustomReportFrm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(800, 382);
            this.Controls.Add(this.chkProductActive);
            this.Controls.Add(this.lstProvinces);
            this.Controls.Add(this.chkInactive);
            this.Controls.Add(this.chkActive);
            this.Controls.Add(this.chkReseller);
            this.Controls.Add(this.chkEndUser);
            this.Controls.Add(this.chkCallBack);
            this.Controls.Add(this.chkSkipCustomer);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtExt);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPhone);
            this.Controls.Add(this.txtCompanyName);
            this.Controls.Add(this.txtContact);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnGetMoreCustomers);
            this.Controls.Add(this.lstMyCustomers);
            this.Controls.Add(this.chkIsComplete);
            this.Controls.Add(this.pnlReportFields);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.txtCustomerID);
            this.Controls.Add(this.lblCustomerHeader);
            this.Controls.Add(this.lblReportName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.chkAcclaim);
            this.Controls.Add(this.chkPlatinum);
            this.Controls.Add(this.chkClarity);
            this.MinimumSize = new System.Drawing.Size(688, 360);
            this.Name = "CustomReportFrm";
            this.Text = "Report Response";
            this.SizeChanged += new System.EventHandler(this.CustomReportFrm_SizeChanged);
            this.Resize += new System.EventHandler(this.CustomReportFrm_SizeChanged);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.CustomReportFrm_Closing);
            this.Load += new System.EventHandler(this.CustomReportFrm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Reuses the main window's search form, building a new one if that one has been disposed.
        /// The handler is removed before it is added, so pressing Select several times still fires
        /// it only once per double-click.
        /// </summary>
        private void btnSelect_Click(object sender, System.EventArgs e)
        {
            searchUser = myParent.getSearchUserFrm();
            if (searchUser.IsDisposed)
            {
                searchUser = new SearchUsersFrm(myParent);
            }
            searchUser.getSearchResultGrid().DoubleClick -= new EventHandler(this.searchUsers_dgSearchResults_DoubleClick);
            searchUser.getSearchResultGrid().DoubleClick += new EventHandler(this.searchUsers_dgSearchResults_DoubleClick);
            searchUser.Show();

        }
        /// <summary>
        /// Takes the customer ID from the first column of the grid's current row, ignores a row
        /// index outside the bound table, and loads the full customer. A checkout value of zero or
        /// less counts as free; the customer is then claimed, added to the batch and the list, and
        /// shown. A customer already checked out is refused with a message, including one already
        /// in this window's batch.
        /// </summary>
        private void searchUsers_dgSearchResults_DoubleClick(object sender, System.EventArgs e)
        {
            DataGrid dSearchResults = searchUser.getSearchResultGrid();
            int i = dSearchResults.CurrentRowIndex;
            if (i < 0 || i >= ((DataTable)dSearchResults.DataSource).Rows.Count) return;
            
            DorraTecDLL.Business.Customer customer = new DorraTecDLL.Business.Customer(dSearchResults[i, 0].ToString());
            if (((frmMain)MdiParent).sqlConnMain.State != ConnectionState.Open)
            {
                ((frmMain)MdiParent).sqlConnMain.Open();
            }
            customer = new DorraTecDLL.Data.CustomerDM().LoadCustomer(customer, ((frmMain)MdiParent).sqlConnMain);
            if (customer.getCheckedOutBy() <= 0)
            {
                this.cust = customer;
                this.addCustomer(cust);
                this.cust.setCheckedOutBy(myParent.getCurrentEmployee().getEmployeeID());
                this.cust.Save(((frmMain)MdiParent).sqlConnMain);
                this.lstMyCustomers.Items.Add(this.cust.getCustomerID());
                this.setSelectedCustomer(cust);
                
                return;
            }
            MessageBox.Show("Customer Currently Checked Out");
        }

		/// <summary>
		/// Empties each answer control found directly inside the queued panels; labels have no
		/// children and are passed over. The customer is dropped, so Submit refuses until another
		/// one is chosen. The complete box goes back to ticked and Call Back to unticked, while
		/// Skip Customer keeps its state.
		/// </summary>
		private void btnClear_Click(object sender, System.EventArgs e)
		{
            foreach(Control ctrl in questControls)
            {
                foreach(Control c in ctrl.Controls)
                {
                    if(c is System.Windows.Forms.RadioButton) ((System.Windows.Forms.RadioButton)c).Checked = false;
                    if (c is System.Windows.Forms.TextBox) c.Text = "";
                }
            }
            cust = null;
            txtCustomerID.Text = "";
            txtCompanyName.Text = "";
            txtContact.Text = "";
            txtPhone.Text = "";
            txtExt.Text = "";
            this.chkIsComplete.Checked = true;
            this.chkCallBack.Checked = false;

        }

        /// <summary>
        /// Disposes the form directly rather than calling Close.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.Dispose();
        }

		private void btnSubmit_Click(object sender, System.EventArgs e)
		{
            if (this.cust != null)
            {
                // Records whether this handler opened the connection, so it closes only what it
                // opened.
                bool wasClosed = false;
                if (((frmMain)MdiParent).sqlConnMain.State != ConnectionState.Open)
                {
                    ((frmMain)MdiParent).sqlConnMain.Open();
                    wasClosed = true;
                }
                SqlTransaction MyTransaction = ((frmMain)MdiParent).sqlConnMain.BeginTransaction();
                try
                {                    
                    SqlCommand MyCommand;

                    // A normal answer: one completion row with IsComplete 1 or 0 from the check
                    // box, then one response row per answered field.
                    if (!this.chkSkipCustomer.Checked && !this.chkCallBack.Checked)
                    {
                        MyCommand = new SqlCommand("", ((frmMain)MdiParent).sqlConnMain, MyTransaction);
                        MyCommand.CommandText = "INSERT INTO usrCustomerRptComplete (ExID, ID_Report, ID_Emp, CompletionDate, IsComplete) VALUES (" 
                            + this.cust.getInCustomerID() + "," + this._Report.getID() + "," + myParent.getCurrentEmployee().getEmployeeID() +",@completionDate";
                        MyCommand.Parameters.AddWithValue("@completionDate", System.DateTime.Now);
                        if (this.chkIsComplete.Checked)
                        {
                            MyCommand.CommandText = MyCommand.CommandText + ",1)";
                        }
                        else
                        {
                            MyCommand.CommandText = MyCommand.CommandText + ",0)";
                        }
                        MyCommand.ExecuteNonQuery();

                        // For each field, the panel named pnl plus the field code is found among
                        // the queued controls. Its first checked radio button, or its text box,
                        // supplies the value. A radio field with nothing checked produces no row,
                        // while a text field always produces one, even when empty.
                        foreach (ReportField rf in _Report.getFields())
                        {
                            int responseID = -1;
                            string responseValue = "";
                            foreach (Control ctrl in questControls)
                            {
                                if (ctrl is System.Windows.Forms.Panel)
                                {
                                    if (ctrl.Name == "pnl" + rf.getCode())
                                    {
                                        foreach (Control c in ctrl.Controls)
                                        {
                                            if (c is System.Windows.Forms.RadioButton)
                                            {
                                                if (((System.Windows.Forms.RadioButton)c).Checked)
                                                {
                                                    responseID = rf.getID();
                                                    responseValue = c.Text;
                                                    break;
                                                }
                                            }
                                            if (c is System.Windows.Forms.TextBox)
                                            {
                                                responseID = rf.getID();
                                                responseValue = c.Text;
                                                break;
                                            }
                                        }
                                        if (responseID != -1) break;
                                    }
                                }
                            }

                            if (responseID != -1)
                            {
                                // The same command object is reused, so the previous parameters
                                // are cleared before this response is bound.
                                MyCommand.Parameters.Clear();
                                MyCommand.CommandText = "INSERT INTO usrCustomerRptResponses (ID_ReportField, CRR_VALUE, ExID, ReportID) VALUES (" + responseID +
                                    ",@responseValue," + cust.getInCustomerID() + "," + _Report.getID() + ")";
                                MyCommand.Parameters.AddWithValue("@responseValue", responseValue);
                                MyCommand.ExecuteNonQuery();
                            }

                        }
                        MyTransaction.Commit();
                    }
                    else
                    {
                        // Skipped or call-back: a single completion row with IsComplete 0 and no
                        // responses. SkippedCustomer is 1 for Skip and 2 for Call Back, and Skip
                        // wins when both are ticked.
                        MyCommand = new SqlCommand("", ((frmMain)MdiParent).sqlConnMain, MyTransaction);
                        MyCommand.CommandText = "INSERT INTO usrCustomerRptComplete (ExID, ID_Report, ID_Emp, CompletionDate, IsComplete, SkippedCustomer) VALUES ("
                            + this.cust.getInCustomerID() + "," + this._Report.getID() + "," + myParent.getCurrentEmployee().getEmployeeID() + 
                            ",@completionDate,0,";
                        MyCommand.Parameters.AddWithValue("@completionDate", System.DateTime.Now);
                        if(chkSkipCustomer.Checked)
                        {
                            MyCommand.CommandText = MyCommand.CommandText + "1)";
                        }
                        else
                        {
                            MyCommand.CommandText = MyCommand.CommandText + "2)";
                        }
                        MyCommand.ExecuteNonQuery();
                        MyTransaction.Commit();
                    }
              }
                catch (Exception ex)
                {
                    // Any failure undoes every insert of this submission and shows the exception
                    // text.
                    MyTransaction.Rollback();
                    MessageBox.Show(ex.ToString());
                }
                if(wasClosed) ((frmMain)MdiParent).sqlConnMain.Close();
                // Whether the writes succeeded or were rolled back, the customer is released and
                // dropped from the batch, and the form is cleared. The removal reopens the
                // connection if it was just closed.
                removeCustomerFromList(this.cust);
                this.btnClear_Click(sender, e);
            }
            else
            {
                MessageBox.Show("Select a customer first please!");
            }
		}

        /// <summary>
        /// Fills the area list with one 'area: country' entry per distinct pair, ordered by country
        /// then area. In SQL Server, concatenating with NULL yields NULL by default, so a pair
        /// missing either part comes back NULL and is skipped.
        /// </summary>
        private void CustomReportFrm_Load(object sender, System.EventArgs e)
        {
            bool wasClosed = false;
            if (((frmMain)MdiParent).sqlConnMain.State != ConnectionState.Open)
            {
                ((frmMain)MdiParent).sqlConnMain.Open();
                wasClosed = true;
            }

            SqlCommand provincesCommand = new SqlCommand("", ((frmMain)MdiParent).sqlConnMain);
            provincesCommand.CommandText = "SELECT Area + ': ' + Cntry From Cust GROUP BY Area, Cntry Order By Cntry, Area";
            SqlDataReader reader = provincesCommand.ExecuteReader();
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    if (!reader.IsDBNull(0)) lstProvinces.Items.Add(reader.GetString(0));
                }
            }
            reader.Close();

            if (wasClosed) ((frmMain)MdiParent).sqlConnMain.Close();
        }

        /// <summary>
        /// Releases the checkout of every customer still in the batch, saving each one on the
        /// shared connection in its current state. Nothing here cancels the close.
        /// </summary>
        private void CustomReportFrm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            for (int i = 0; i < customers.Length; i++)
            {
                customers[i].setCheckedOutBy(-1);
                customers[i].Save(((frmMain)MdiParent).sqlConnMain);
            }

        }

        /// <summary>
        /// The selected list index is used directly as an index into customers, which relies on
        /// both being kept in the same order.
        /// </summary>
        private void lstMyCustomers_DoubleClick(object sender, System.EventArgs e)
        {
            if (lstMyCustomers.SelectedIndex < 0) return;
            cust = customers[lstMyCustomers.SelectedIndex];
            setSelectedCustomer(cust);            
        }

        /// <summary>
        /// Both callers set this.cust to the same customer they pass in, so the main window and the
        /// header boxes show the same one. The extension box is not filled here.
        /// </summary>
        private void setSelectedCustomer(DorraTecDLL.Business.Customer cust)
        {
            myParent.setCurrentCustomer(this.cust);
            this.txtCustomerID.Text = cust.getCustomerID();
            this.txtCompanyName.Text = cust.getName();
            this.txtContact.Text = cust.getContact();
            this.txtPhone.Text = cust.getTel1();
        }

        private void btnGetMoreCustomers_Click(object sender, System.EventArgs e)
        {
            CreateCustomerList();
        }

        /// <summary>
        /// A right-click opens the context menu at the list's top-left corner rather than at the
        /// pointer.
        /// </summary>
        private void lstMyCustomers_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                contextMenu1.Show(this.lstMyCustomers, new Point(0, 0));
            }
        }

        /// <summary>
        /// Keeps every text answer as wide as the question panel; it is wired to both SizeChanged
        /// and Resize.
        /// </summary>
        private void CustomReportFrm_SizeChanged(object sender, System.EventArgs e)
        {
            foreach (Control c in this.questControls)
            {
                if (c is Panel)
                {
                    foreach (Control z in c.Controls)
                    {
                        if (z is System.Windows.Forms.TextBox)
                        {
                            z.Width = pnlReportFields.Width;
                        }
                    }
                }
            }
        }

    }
}
