/*
 * Shows one customer's products and their modules in two linked grids, where they can be edited,
 * saved, deleted or given activation keys. setActiveCustomer has to run first, on a form whose
 * MdiParent is an frmMain, because the data handlers read that parent's connections and the
 * customer it stores. It fills the product grid, and each change of the current product row
 * reloads the module grid for that product. Create Keys writes config and order files from the
 * ticked module rows and copies the keys it reads back into grid cells. Save writes the current
 * product row with its module rows, and Delete asks for a manager login before it removes a
 * product and rebuilds both grids.
 */
using System;
using System.Data;
using System.Windows.Forms;

using DorraTecDLL.Business.Lists;
using DorraTecDLL.Business;

using DorraTecDLL.Data;
using System.Collections.Generic;

namespace VeldeRex
{
    public partial class CustomerProducts : System.Windows.Forms.Form
    {
        /// <summary>
        /// The customer whose products are shown. It is null from construction until
        /// setActiveCustomer, and the grid handlers use it without a null check.
        /// </summary>
        private Customer _activeCustomer;

        public CustomerProducts()
        {
            InitializeComponent();
            GridEditing.Attach(dgvCustProducts, dgModules);
            _activeCustomer = null;
        }

        /// <summary>
        /// Sets the MDI parent that the handlers cast to frmMain to reach sqlConnMain and
        /// crmConnMain.
        /// </summary>
        public CustomerProducts(System.Windows.Forms.Form mdiParent)
        {
            InitializeComponent();
            GridEditing.Attach(dgvCustProducts, dgModules);
            this.MdiParent = mdiParent;
            _activeCustomer = null;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public void setActiveCustomer(Customer cust)
        {
            _activeCustomer = cust;
            txtCustomer.Text = _activeCustomer.getName() + "  ::  " + _activeCustomer.getContact();
            // Lookup list for the product combo column: every item from LoadItems with an empty
            // filter, shown by its description and stored by its ID.
            DataView DV = new DataView();
            DV.Table = new DataTable("Items");
            DV.Table.Columns.Add("ID");
            DV.Table.Columns.Add("Descr1");
            


            // The shared connection is opened only if it is not already open, and this form never
            // closes it. The same check comes before each database call below.
            if (((frmMain)this.MdiParent).sqlConnMain.State != ConnectionState.Open)
                ((frmMain)this.MdiParent).sqlConnMain.Open();
            Items lItems = new ItemDM().LoadItems(((frmMain)this.MdiParent).sqlConnMain, "");
            foreach (Item item in lItems)
            {
                DataRow newRow;
                newRow = DV.Table.NewRow();
                newRow["ID"] = item.getInItemID();
                newRow["Descr1"] = item.getDescription();
                DV.Table.Rows.Add(newRow);
            }
            // A dgViewItems cell holds an item ID and displays that item's description. Each
            // product row supplies the ID through its Description column.
            dgViewItems.DataSource = DV;
            dgViewItems.DisplayMember = "Descr1";
            dgViewItems.ValueMember = "ID";


            // Row source for the product grid. Its column names match the DataPropertyName values
            // of the designer columns, and the columns are added without a type, so every value is
            // stored as a string.
            DataView DVCustProducts = new DataView();
            DVCustProducts.Table = new DataTable("CustomerItems");
            DVCustProducts.Table.Columns.Add("HardwareID");
            DVCustProducts.Table.Columns.Add("InstallCode");
            DVCustProducts.Table.Columns.Add("Description");
            DVCustProducts.Table.Columns.Add("ExpiryDate");
            DVCustProducts.Table.Columns.Add("SerialNumber");
            DVCustProducts.Table.Columns.Add("ID");

            foreach (CustomerItem item in _activeCustomer.getCustomerItems())
            {
                DataRow newRow;
                newRow = DVCustProducts.Table.NewRow();
                // Copy protection and install code are not read from the customer item. The 0 is
                // stored as the string "0", which matches the first entry of the copy protection
                // combo column.
                newRow["HardwareID"] = 0;
                newRow["InstallCode"] = "";
                // Example: product ID 7 is stored as "7". The combo's ID column also holds
                // strings, so the row shows the description of item "7".
                newRow["Description"] = item.getProductID();
                // Kept as a month/day/year string, which Save and Create Keys later turn back into
                // a date with DateTime.Parse.
                newRow["ExpiryDate"] = item.getExpiryDate().ToString("MM/dd/yyyy");
                newRow["SerialNumber"] = item.getSerialNumber();
                newRow["ID"] = item.getID();
                DVCustProducts.Table.Rows.Add(newRow);
            }
            dgvCustProducts.DataSource = DVCustProducts;            
            // Mono's grid raises SelectionChanged while it binds, before the first row is current.
            dgvCustProducts_SelectionChanged(dgvCustProducts, EventArgs.Empty);
        }

        private void dgvCustProducts_SelectionChanged(object sender, EventArgs e)
        {
            // Mono's grid raises this while it rebinds, when there is no current row yet.
            if (dgvCustProducts.CurrentRow == null) return;
            // If CustomerItemDoesNotExistException is raised, the handler returns quietly and the
            // module rows stay as they were.
            try
            {
                int custProdID;
                // A null or empty hidden ID marks a product row that has not been saved yet. It
                // gets -1, and an empty module list is shown for it.
                if (dgvCustProducts["dgID", dgvCustProducts.CurrentRow.Index].Value != null)
                {
                    if (dgvCustProducts["dgID", dgvCustProducts.CurrentRow.Index].Value.ToString() != "")
                        custProdID = int.Parse(dgvCustProducts["dgID", dgvCustProducts.CurrentRow.Index].Value.ToString());
                    else
                        custProdID = -1;
                }
                else
                    custProdID = -1;
                // The module combo lookup is rebuilt from all module items on every selection
                // change.
                DataView DV = new DataView();
                DV.Table = new DataTable("Modules");
                DV.Table.Columns.Add("ID");
                DV.Table.Columns.Add("Description");



                if (((frmMain)this.MdiParent).sqlConnMain.State != ConnectionState.Open)
                    ((frmMain)this.MdiParent).sqlConnMain.Open();
                ModuleItems lModuleItems = new ModuleItemDM().LoadModuleItems(((frmMain)this.MdiParent).sqlConnMain, "");
                foreach (ModuleItem item in lModuleItems)
                {
                    DataRow newRow;
                    newRow = DV.Table.NewRow();
                    newRow["ID"] = item.getID();
                    newRow["Description"] = item.getDescription();
                    DV.Table.Rows.Add(newRow);
                }
                dgModule.DataSource = DV;
                dgModule.DisplayMember = "Description";
                dgModule.ValueMember = "ID";
                CustomerItemModules lCustProdModules;
                // Modules of a saved product are loaded for the matching entry in the customer's
                // own item list.
                if (custProdID != -1)
                    lCustProdModules = new CustomerItemModuleDM().LoadCustomerItemModulesByCustomerProduct(((frmMain)MdiParent).sqlConnMain, _activeCustomer.getCustomerItems().getitemByID(custProdID));
                else
                    lCustProdModules = new CustomerItemModules();
                // Row source for dgModules. Description holds the module item ID that the dgModule
                // combo displays, and Value feeds the hidden Value column. CreateKey and
                // dgDemoLength have no DataPropertyName, so they are unbound and their values are
                // lost whenever this source is replaced.
                DataView DVCustProdMods = new DataView();
                DVCustProdMods.Table = new DataTable("Modules");
                DVCustProdMods.Table.Columns.Add("Description");
                // Typed, so that the check box column shows it ticked on Mono as on .NET.
                DVCustProdMods.Table.Columns.Add("Demo", typeof(bool)).DefaultValue = false;
                DVCustProdMods.Table.Columns.Add("Activation Key");
                DVCustProdMods.Table.Columns.Add("Value");
                DVCustProdMods.Table.Columns.Add("ID");

                foreach (CustomerItemModule item in lCustProdModules)
                {
                    DataRow newRow;
                    newRow = DVCustProdMods.Table.NewRow();
                    newRow["Description"] = item.getModuleItemID();
                    newRow["Demo"] = item.getIsDemo();
                    newRow["Activation Key"] = item.getActivationKey();
                    newRow["Value"] = item.getLPValue();
                    newRow["ID"] = item.getID();
                    DVCustProdMods.Table.Rows.Add(newRow);
                }
                dgModules.DataSource = DVCustProdMods;

            }
            catch (CustomerItemDoesNotExistException)
            {
            }
        }

        /// <summary>
        /// Works on the current product row and on every module row whose CreateKey box is ticked.
        /// </summary>
        private void btnCreateKey_Click(object sender, EventArgs e)
        {
            if (((frmMain)this.MdiParent).sqlConnMain.State != ConnectionState.Open)
                ((frmMain)this.MdiParent).sqlConnMain.Open();
            List<string> lModuleCodes = new List<string>();
            List<string> lValues = new List<string>();
            List<int> lDemoLengths = new List<int>();
            List<int> lModuleIDX = new List<int>();
            // The product's item is found by the ID held in its combo cell. This lookup sits
            // outside the try below, so its exceptions are not caught there.
            Item item = new ItemDM().LoadItems(((frmMain)this.MdiParent).sqlConnMain, "").getitemByID(int.Parse(dgvCustProducts["dgViewItems", dgvCustProducts.CurrentRow.Index].Value.ToString()));
            try
            {
                // For each ticked row, one entry is added to each of the parallel lists: the
                // module code, a demo length (0 when not a demo), the module ID and a value.
                foreach (DataGridViewRow row in dgModules.Rows)
                {
                    if (row.Cells["CreateKey"].Value != null && bool.Parse(row.Cells["CreateKey"].Value.ToString()) == true)
                    {
                        // The row's module item is loaded first, and then the module it belongs
                        // to, because the module holds the code that goes into the key request.
                        ModuleItem mi = new ModuleItem(int.Parse(row.Cells["dgModule"].Value.ToString()), -1);
                        mi = new ModuleItemDM().LoadModuleItemByID(mi, ((frmMain)this.MdiParent).sqlConnMain);
                        DorraTecDLL.Business.Module module = new Module(mi.getModuleID(), "", "");
                        module = new ModuleDM().LoadModuleByID(module, ((frmMain)this.MdiParent).sqlConnMain);
                        lModuleCodes.Add(module.getLPModuleCode());
                        // dgDemo is a typed bool column, so its text is "True" or "False" as
                        // bool.Parse expects. A ticked demo then needs a whole number in Demo
                        // Length.
                        if (bool.Parse(row.Cells["dgDemo"].Value.ToString()) == true)
                            lDemoLengths.Add(int.Parse(row.Cells["dgDemoLength"].Value.ToString()));
                        else
                            lDemoLengths.Add(0);
                        lModuleIDX.Add(module.getID());
                        // The value depends on the code. YEAR sends the year of the product's
                        // expiry date, HR, TnA, SAP and BCTREE send "Yes", and any other code
                        // sends the hidden Value cell.
                        if (module.getLPModuleCode() == "YEAR")
                        {
                            DateTime date = DateTime.Parse(dgvCustProducts["dgExpiryDate", dgvCustProducts.CurrentRow.Index].Value.ToString());
                            lValues.Add(date.Year.ToString());
                        }
                        else if (module.getLPModuleCode() == "HR" || module.getLPModuleCode() == "TnA" || module.getLPModuleCode() == "SAP" || module.getLPModuleCode() == "BCTREE")
                            lValues.Add("Yes");
                        else
                            lValues.Add(row.Cells["dgValue"].Value.ToString());
                    }
                }
                // The main module is requested, with value "true", only for a product that has no
                // serial number yet. Its key becomes that serial number below.
                if (dgvCustProducts["dgSerialNumber", dgvCustProducts.CurrentRow.Index].Value.ToString() == "")
                {
                    lModuleCodes.Add(item.getLPMainModuleCode());
                    lValues.Add("true");
                }

                
                // When no module is ticked and a serial number already exists, no files are
                // written.
                if (lModuleCodes.Count > 0)
                {
                    IXLERIX.GenerateActivationKeys GAK = new IXLERIX.GenerateActivationKeys();
                    GAK.GenerateConfigFile(_activeCustomer.getCustomerID(), item.getLPMainModuleCode(), item.getDescription(), "alg/" + item.getLPProjectFileName(), lModuleCodes, lValues, lDemoLengths);
                    // Copy protection 0 sends "-10" as the hardware ID. Any other value sends the
                    // install code cell.
                    int copyProtect = int.Parse(dgvCustProducts["dgCopyProtection", dgvCustProducts.CurrentRow.Index].Value.ToString());
                    string hardwareID;
                    if (copyProtect != 0)
                        hardwareID = dgvCustProducts["dgInstallCode", dgvCustProducts.CurrentRow.Index].Value.ToString();
                    else
                        hardwareID = "-10";
                    GAK.GenerateOrderFile(_activeCustomer.getCustomerID(), item.getLPMainModuleCode(), _activeCustomer.getName(), hardwareID, copyProtect);
                    // Each entry read back holds a key at index 0 and its module code at index 1.
                    List<string[]> codes = GAK.ReadOrderFile(_activeCustomer.getCustomerID());
                    foreach (string[] code in codes)
                    {
                        // A key for any other module goes to the first row that is still ticked,
                        // and that row is then unticked. So the nth such key lands on the nth
                        // ticked row in grid order, which relies on the order file listing keys in
                        // the order they were requested.
                        if (code[1] != item.getLPMainModuleCode())
                        {
                            foreach (DataGridViewRow row in dgModules.Rows)
                            {
                                if (row.Cells["CreateKey"].Value != null && bool.Parse(row.Cells["CreateKey"].Value.ToString()) == true)
                                {
                                    row.Cells["dgActivationKey"].Value = code[0];
                                    row.Cells["CreateKey"].Value = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            dgvCustProducts["dgSerialNumber", dgvCustProducts.CurrentRow.Index].Value = code[0];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the full exception text. Keys already copied into rows before the failure
                // stay there.
                MessageBox.Show(ex.ToString());
            }
            
        }

        /// <summary>
        /// Builds a CustomerItem from the current product row and from each module row that has a
        /// module selected, then saves it.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            int custProdID;
            if (dgvCustProducts["dgID", dgvCustProducts.CurrentRow.Index].Value != null)
            {
                if (dgvCustProducts["dgID", dgvCustProducts.CurrentRow.Index].Value.ToString() != "")
                    custProdID = int.Parse(dgvCustProducts["dgID", dgvCustProducts.CurrentRow.Index].Value.ToString());
                else
                    custProdID = -1;
            }
            else
                custProdID = -1;
            // -1 means a new product. Otherwise the object from the customer's list is changed in
            // place.
            CustomerItem custProduct = new CustomerItem();
            if (custProdID != -1)
                custProduct = _activeCustomer.getCustomerItems().getitemByID(custProdID);
            custProduct.setExID(_activeCustomer.getInCustomerID());
            custProduct.setExpiryDate(DateTime.Parse(dgvCustProducts["dgExpiryDate", dgvCustProducts.CurrentRow.Index].Value.ToString()));
            custProduct.setProductID(int.Parse(dgvCustProducts["dgViewItems", dgvCustProducts.CurrentRow.Index].Value.ToString()));
            custProduct.setSerialNumber(dgvCustProducts["dgSerialNumber", dgvCustProducts.CurrentRow.Index].Value.ToString());
            foreach (DataGridViewRow row in dgModules.Rows)
            {
                // The grid's blank new-entry row, and a blank row stored for it, have no module
                // selected and are skipped.
                if (row.Cells["dgModule"].Value != null && row.Cells["dgModule"].Value != DBNull.Value)
                {
                    CustomerItemModule newModule = new CustomerItemModule();
                    // For a new product this is whatever ID the CustomerItem holds before Save.
                    newModule.setCustomerProductID(custProduct.getID());
                    newModule.setActivationKey(row.Cells["dgActivationKey"].Value.ToString());
                    newModule.setExID(custProduct.getExID());
                    newModule.setModuleItemID(int.Parse(row.Cells["dgModule"].Value.ToString()));
                    // The bool cell's text is "True" or "False", so only "True" marks a demo.
                    newModule.setIsDemo(row.Cells["dgDemo"].Value.ToString() == "True");
                    // A module row without an ID is passed on without one and stays new.
                    if (row.Cells["ID"].Value != null)
                        if (row.Cells["ID"].Value.ToString() != "")
                            newModule.setID(int.Parse(row.Cells["ID"].Value.ToString()));
                    custProduct.addCustomerItemModule(newModule);
                }
            }
            if (((frmMain)this.MdiParent).sqlConnMain.State != ConnectionState.Open)
                ((frmMain)this.MdiParent).sqlConnMain.Open();
            custProduct.Save(((frmMain)this.MdiParent).sqlConnMain);
            // A new product joins the customer's list and its row takes the new ID, and the modules
            // are read back with theirs, so that a second Save updates them.
            if (custProdID == -1)
                _activeCustomer.getCustomerItems().add(custProduct);
            // Writes the saved ID into the hidden cell. The reload then reads that ID and replaces
            // the module rows, which also clears the CreateKey ticks and demo lengths.
            dgvCustProducts["dgID", dgvCustProducts.CurrentRow.Index].Value = custProduct.getID();
            dgvCustProducts_SelectionChanged(dgvCustProducts, EventArgs.Empty);

        }

        /// <summary>
        /// Two confirmations are needed: an OK on the warning, then a manager login.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete this product from the customer?\nThis is permenant and can not be undone!", "Delete Customer product", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // The manager is checked through a separate LogIn dialog against crmConnMain, not
                // through the current user.
                LogIn login = new LogIn();
                login.Text = "Manager authentication required";
                login.setHideRememberFields(false);
                if (login.ShowDialog() == DialogResult.OK)
                {
                    Employee manager = new EmployeeDM().LoadEmployee(login.txtScreenName.Text, login.txtPassword.Text, ((frmMain)this.MdiParent).crmConnMain);
                    // A null employee means the name and password did not match; an employee who
                    // is not a manager may not delete either. Then nothing is deleted.
                    if (manager == null || !new EmployeeDM().IsManager(manager, ((frmMain)this.MdiParent).crmConnMain))
                    {
                        MessageBox.Show("Manager authentication failed. The product was not deleted.");
                        return;
                    }

                    // The current row must hold the ID of a saved product in the customer's list.
                    CustomerItem custProduct = _activeCustomer.getCustomerItems().getitemByID(int.Parse(dgvCustProducts["dgID", dgvCustProducts.CurrentRow.Index].Value.ToString()));
                    // The product's modules are loaded onto it before it is passed to
                    // DeleteCustomerItem.
                    custProduct.setCustomerItemModules(new CustomerItemModuleDM().LoadCustomerItemModulesByCustomerProduct(((frmMain)MdiParent).sqlConnMain, custProduct));
                    // The local list and the grids change only when DeleteCustomerItem returns
                    // true. When it returns false, no message is shown.
                    if (new CustomerItemDM().DeleteCustomerItem(custProduct, ((frmMain)MdiParent).sqlConnMain))
                    {
                        CustomerItems lCustProducts = _activeCustomer.getCustomerItems();
                        lCustProducts.RemoveCustomerItem(custProduct);
                        _activeCustomer.setCustomerItems(lCustProducts);
                        // Calling setActiveCustomer again rebuilds both grids from the shortened
                        // list.
                        setActiveCustomer(_activeCustomer);
                        MessageBox.Show("Customer Product Deleted Successfully");
                    }
                }
            }
        }


    }
}
