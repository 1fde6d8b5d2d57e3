/*
 * Runs the main MDI window around two connections and the current customer. The constructor sets
 * both connection strings and builds the Products and Reports menus. Choosing a customer, by
 * double-clicking the search grid or through the System Users dialog, reloads it and passes it to
 * setCurrentCustomer, which rebuilds the Product Modules and Notes submenus. Menu entries built at
 * run time keep an ID or object in Tag, which their click handler casts back. Notes and note types
 * use crmConnMain, while customers, items and reports use sqlConnMain.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using DorraTecDLL.Business;
using DorraTecDLL.Business.Lists;
using DorraTecDLL.Data;

namespace VeldeRex
{
	/// <summary>
	/// The MDI main window: holds the logged-in employee, the current customer and the shared
	/// connections, and opens every screen from its menus.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Its connection string is set in the constructor; InitializeComponent only creates the
		/// object.
		/// </summary>
		public System.Data.SqlClient.SqlConnection sqlConnMain;
		public System.Data.SqlClient.SqlConnection crmConnMain;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuItem13;
		private Employee _currentEmployee;
		/// <summary>
		/// Null until a customer is chosen. HasCurrentCustomer guards the commands that need one,
		/// and LoadCustomerMenus replaces it with a freshly loaded copy.
		/// </summary>
		private Customer _currentCustomer;
		/// <summary>
		/// Kept so that Search Customers reuses one window and searchResults_DoubleClick can reach
		/// its grid.
		/// </summary>
		private SearchUsersFrm _searchUsersFrm;

		public frmMain(Employee employee)
		{
			InitializeComponent();
			// InitializeComponent must run first since it creates the connections, and the strings
			// must be set before the menu loaders below query them.
			sqlConnMain.ConnectionString = new Globals().getConnectionString();
			crmConnMain.ConnectionString = new Globals().getCRMConnectionString();
			_currentEmployee = employee;
			_currentCustomer = null;
			LoadProductsMenu();
			LoadReportsMenu();
		}

		public Employee getCurrentEmployee()
		{
			return _currentEmployee;
		}

		/// <summary>
		/// Makes the customer current: it shows in the title bar and fills the Product Modules
		/// and Notes menus.
		/// </summary>
		public void setCurrentCustomer(Customer customer)
		{
			_currentCustomer = customer;
			// For customer ID C100 named Test Shop the title reads VeldeRex - C100 Test Shop.
			this.Text = "VeldeRex - " + customer.getCustomerID() + " " + customer.getName();
			LoadCustomerMenus();
		}

		/// <summary>
		/// The search screen, made anew once it has been closed.
		/// </summary>
		public SearchUsersFrm getSearchUserFrm()
		{
			// A closed modeless form is disposed, so a new one is made; the DoubleClick handler is
			// attached only to each new form, never twice to one.
			if (_searchUsersFrm == null || _searchUsersFrm.IsDisposed)
			{
				_searchUsersFrm = new SearchUsersFrm(this);
				// Mono's DataGrid throws when it loses the focus with nothing bound, so the results
				// start as an empty table.
				_searchUsersFrm.getSearchResultGrid().DataSource = new System.Data.DataTable("Customers");
				_searchUsersFrm.getSearchResultGrid().DoubleClick += new EventHandler(this.searchResults_DoubleClick);
			}
			return _searchUsersFrm;
		}

		private void LoadProductsMenu()
		{
			menuItem10.MenuItems.Clear();
			foreach (Item item in new ItemDM().LoadItems(sqlConnMain, ""))
			{
				MenuItem entry = new MenuItem(item.getItemID() + " " + item.getDescription(), new EventHandler(this.itemEntry_Click));
				// itemEntry_Click casts this inner item ID back to int to look the item up.
				entry.Tag = item.getInItemID();
				menuItem10.MenuItems.Add(entry);
			}
		}

		private void LoadReportsMenu()
		{
			menuItem11.MenuItems.Clear();
			foreach (CustomReport report in new CustomReportDM().LoadCustomReports(sqlConnMain))
			{
				MenuItem entry = new MenuItem(report.getReportName(), new EventHandler(this.reportEntry_Click));
				entry.Tag = report;
				menuItem11.MenuItems.Add(entry);
			}
		}

		/// <summary>
		/// One Product Modules entry per product of the current customer and one Notes entry per
		/// note, both read afresh.
		/// </summary>
		private void LoadCustomerMenus()
		{
			menuItem5.MenuItems.Clear();
			menuItem7.MenuItems.Clear();
			// Clearing before the check leaves both submenus empty when no customer is current.
			if (_currentCustomer == null) return;
			// Reloaded so products changed in other screens show up; the field keeps the new copy.
			_currentCustomer = new CustomerDM().LoadCustomer(_currentCustomer, sqlConnMain);
			Items items = new ItemDM().LoadItems(sqlConnMain, "");
			foreach (CustomerItem product in _currentCustomer.getCustomerItems())
			{
				Item item = items.getitemByID(product.getProductID());
				// An unknown product ID gives no item, so the entry is just a space and the
				// serial, for example " SN42".
				MenuItem entry = new MenuItem((item != null ? item.getDescription() : "") + " " + product.getSerialNumber(), new EventHandler(this.productModulesEntry_Click));
				entry.Tag = product.getID();
				menuItem5.MenuItems.Add(entry);
			}
			// Notes are keyed by the customer's inner ID as text, the same key menuItem6_Click
			// stores with a new note.
			foreach (CustomerNote note in new CustomerNoteDM().LoadCustomerNotesByExID(_currentCustomer.getInCustomerID().ToString(), crmConnMain))
			{
				MenuItem entry = new MenuItem(note.getNoteDateTime().ToString("yyyy-MM-dd HH:mm") + " " + note.getNoteSubject(), new EventHandler(this.noteEntry_Click));
				entry.Tag = note.getNoteID();
				menuItem7.MenuItems.Add(entry);
			}
		}

		/// <summary>
		/// False, after saying so, when no customer is current.
		/// </summary>
		private bool HasCurrentCustomer()
		{
			if (_currentCustomer != null) return true;
			MessageBox.Show("Select a customer first (Customers > Search Customers or System Users).");
			return false;
		}

		/// <summary>
		/// Runs each time the Customers menu opens, so both submenus are read from the databases
		/// afresh.
		/// </summary>
		private void menuItem1_Popup(object sender, System.EventArgs e)
		{
			LoadCustomerMenus();
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			SearchUsersFrm searchUsers = getSearchUserFrm();
			searchUsers.Show();
			searchUsers.Activate();
		}

		private void searchResults_DoubleClick(object sender, System.EventArgs e)
		{
			DataGrid grid = _searchUsersFrm.getSearchResultGrid();
			// CurrentRowIndex is -1 with no row selected, and the grid starts bound to an empty
			// table, so both checks turn away clicks that hit no customer row.
			if (grid.CurrentRowIndex < 0 || grid.CurrentRowIndex >= ((System.Data.DataTable)grid.DataSource).Rows.Count) return;
			// Column 0 of the row is taken as the customer ID to load.
			setCurrentCustomer(new CustomerDM().LoadCustomer(new Customer(grid[grid.CurrentRowIndex, 0].ToString()), sqlConnMain));
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			ListUsersFrm listUsers = new ListUsersFrm();
			if (listUsers.ShowDialog() == DialogResult.OK && listUsers.getSelectedCustomer() != null)
			{
				setCurrentCustomer(new CustomerDM().LoadCustomer(new Customer(listUsers.getSelectedCustomer().getCustomerID()), sqlConnMain));
			}
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			if (!HasCurrentCustomer()) return;
			CustomerProducts customerProducts = new CustomerProducts(this);
			// Shown first: Mono's grid binds its rows when its window is made.
			customerProducts.Show();
			customerProducts.setActiveCustomer(new CustomerDM().LoadCustomer(_currentCustomer, sqlConnMain));
		}

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			// Only shows the no-customer message; the product entries under this item open the
			// details.
			HasCurrentCustomer();
		}

		private void productModulesEntry_Click(object sender, System.EventArgs e)
		{
			CustomerProductDetailsFRM productDetails = new CustomerProductDetailsFRM(this);
			productDetails.setActiveCustomerProduct((int)((MenuItem)sender).Tag);
			productDetails.Show();
		}

		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			if (!HasCurrentCustomer()) return;
			NoteFrm noteFrm = new NoteFrm(false, _currentCustomer);
			if (noteFrm.ShowDialog() != DialogResult.OK) return;
			CustomerNote note = new CustomerNote();
			note.setExID(_currentCustomer.getInCustomerID().ToString());
			note.setNoteType(noteFrm.getNoteType());
			note.setNoteSubject(noteFrm.getSubject());
			note.setNote(noteFrm.getNote());
			note.setNotePriority(noteFrm.getPriority());
			note.setNoteStatus(noteFrm.getStatus());
			note.setAssignTo(noteFrm.getAssignTo());
			note.setAvailableFor(noteFrm.getAvailableFor());
			// The execution time is kept only when the chosen type, matched by ID among all note
			// types, is marked for later execution.
			foreach (NoteType noteType in new NoteTypeDM().LoadNoteTypes(crmConnMain))
			{
				if (noteType.GetID() == note.getNoteType() && noteType.GetLaterExecution())
				{
					note.setExecutionDateTime(noteFrm.getExecutionDateTime());
				}
			}
			new CustomerNoteDM().SaveCustomerNote(note, crmConnMain);
			LoadCustomerMenus();
		}

		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			HasCurrentCustomer();
		}

		/// <summary>
		/// Opens a note for review; OK adds the new comment to its history and stores its status
		/// and priority.
		/// </summary>
		private void noteEntry_Click(object sender, System.EventArgs e)
		{
			int noteID = (int)((MenuItem)sender).Tag;
			NoteFrm noteFrm = new NoteFrm(true, _currentCustomer);
			noteFrm.ShowButtons(VisibleFields.CUSTOMER, true);
			noteFrm.SetNoteID(noteID);
			if (noteFrm.ShowDialog() != DialogResult.OK) return;
			// Read again after the dialog closes and edited from the stored copy.
			CustomerNote note = new CustomerNoteDM().LoadCustomerNoteByNoteID(noteID, crmConnMain).getNoteByIndex(0);
			// An empty comment leaves the text alone, but status and priority are still saved; a
			// comment Called back adds a new line of yyyy-MM-dd HH:mm: Called back.
			if (noteFrm.getNote() != "")
			{
				note.setNote(note.getNote() + Environment.NewLine + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + ": " + noteFrm.getNote());
			}
			note.setNoteStatus(noteFrm.getStatus());
			note.setNotePriority(noteFrm.getPriority());
			new CustomerNoteDM().SaveCustomerNote(note, crmConnMain);
			LoadCustomerMenus();
		}

		public void menuItem8_Click(object sender, System.EventArgs e)
		{
			new Import_ProspectsFRM(this).Show();
		}

		private void itemEntry_Click(object sender, System.EventArgs e)
		{
			ItemDetailsFrm itemDetails = new ItemDetailsFrm(this);
			itemDetails.Show();
			// Shown before the item is set, as with CustomerProducts; the item is found by the
			// Tag's ID in a freshly loaded list.
			itemDetails.setActiveItem(new ItemDM().LoadItems(sqlConnMain, "").getitemByID((int)((MenuItem)sender).Tag));
		}

		private void reportEntry_Click(object sender, System.EventArgs e)
		{
			new CustomReportFrm(this, (CustomReport)((MenuItem)sender).Tag).Show();
		}

		private void menuItem13_Click(object sender, System.EventArgs e)
		{
			SecurityGroups securityGroups = new SecurityGroups();
			securityGroups.MdiParent = this;
			securityGroups.Show();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// menuItem10 and menuItem11 get no entries here; the constructor fills them from the
		/// database.
		/// </summary>
		private void InitializeComponent()
		{
			this.sqlConnMain = new System.Data.SqlClient.SqlConnection();
			this.crmConnMain = new System.Data.SqlClient.SqlConnection();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItem1,
																					 this.menuItem9,
																					 this.menuItem10,
																					 this.menuItem11,
																					 this.menuItem12});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItem2,
																					 this.menuItem3,
																					 this.menuItem4,
																					 this.menuItem5,
																					 this.menuItem6,
																					 this.menuItem7});
			this.menuItem1.Text = "&Customers";
			this.menuItem1.Popup += new System.EventHandler(this.menuItem1_Popup);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Text = "&Search Customers";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "System &Users";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.Text = "&Products";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 3;
			this.menuItem5.Text = "Product &Modules";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 4;
			this.menuItem6.Text = "&New Note";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 5;
			this.menuItem7.Text = "N&otes";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 1;
			this.menuItem9.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItem8});
			this.menuItem9.Text = "P&rospects";
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 0;
			this.menuItem8.Text = "&Import Prospects";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 2;
			this.menuItem10.Text = "Pro&ducts";
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 3;
			this.menuItem11.Text = "R&eports";
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 4;
			this.menuItem12.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItem13});
			this.menuItem12.Text = "Securi&ty";
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 0;
			this.menuItem13.Text = "&Group Security Rights";
			this.menuItem13.Click += new System.EventHandler(this.menuItem13_Click);
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 700);
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu1;
			this.Name = "frmMain";
			this.Text = "VeldeRex";
		}
		#endregion
	}
}
