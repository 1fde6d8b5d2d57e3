/*
 * Shows one Item in a form, lets the user edit its module links and product downloads in two
 * grids, and writes the edits back. setActiveItem has to run before Save. It copies the item's
 * fields into the text boxes and loads every module item into one lookup table, which the four
 * combo columns share. It also builds a fresh DataTable for each grid from the item's lists.
 * btnSave_Click copies the text boxes and grid rows back onto the same Item object and saves it on
 * one opened connection. Rows are matched to existing links or downloads through a hidden ID
 * column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DorraTecDLL.Business;
using DorraTecDLL.Data;
using DorraTecDLL.Business.Lists;

namespace VeldeRex
{
    public class ItemDetailsFrm : Form
    {
        /// <summary>
        /// Nothing in InitializeComponent assigns this, so the check in Dispose skips it and only
        /// the base form's disposal runs.
        /// </summary>
        private IContainer components = null;
        private Panel pnlFooter;
        private Button btnClose;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private DataGridView dgAvailableModules;
        private TabPage tabPage2;
        private DataGridView dgProductDownload;
        private Button btnSave;
        private Panel panel1;
        private TextBox txtItem;
        private Label lblItem;
        private TextBox txtDescription;
        private Label label1;
        private TextBox txtLPMainModule;
        private Label label2;
        private Label label3;
        private TextBox txtLPFileName;
        private DataSet dataSet1;
        private DataTable dataTable1;
        private DataColumn dataColumn1;
        private DataGridViewComboBoxColumn dgViewModule;
        private DataGridViewTextBoxColumn dgPrice;
        private DataGridViewTextBoxColumn dgRenewPrice;
        private DataGridViewTextBoxColumn dgID;
        private DataGridViewCheckBoxColumn dgCurrentProduct;
        private DataGridViewTextBoxColumn dgFileDescription;
        private DataGridViewTextBoxColumn dgFileName;
        private DataGridViewTextBoxColumn dgProductVersion;
        private DataGridViewTextBoxColumn dgProductYear;
        private DataGridViewTextBoxColumn dgDownloadOrder;
        private DataGridViewComboBoxColumn dgCountryCondition;
        private DataGridViewComboBoxColumn dgLanguageCondition;
        private DataGridViewComboBoxColumn dgAdditionalCondition;
        private DataGridViewTextBoxColumn dgDownloadID;

        /// <summary>
        /// Set by setActiveItem and edited in place by btnSave_Click. Between those calls it is the
        /// only link between what the grids show and what gets saved.
        /// </summary>
        private Item _activeItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// tabControl1 is added to Controls before panel1 and pnlFooter, so docking lays it out
        /// last and it fills what the top panel and the bottom footer leave. Each grid column's
        /// DataPropertyName must match, character for character, a column name built in
        /// setActiveItem, such as "Renew Price" or "CountryCondition". Otherwise the bound grid
        /// adds its own columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlFooter = new Panel();
            this.btnSave = new Button();
            this.btnClose = new Button();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.dgAvailableModules = new DataGridView();
            this.dgViewModule = new DataGridViewComboBoxColumn();
            this.dgPrice = new DataGridViewTextBoxColumn();
            this.dgRenewPrice = new DataGridViewTextBoxColumn();
            this.dgID = new DataGridViewTextBoxColumn();
            this.tabPage2 = new TabPage();
            this.dgProductDownload = new DataGridView();
            this.panel1 = new Panel();
            this.txtLPFileName = new TextBox();
            this.label3 = new Label();
            this.txtLPMainModule = new TextBox();
            this.label2 = new Label();
            this.txtDescription = new TextBox();
            this.label1 = new Label();
            this.txtItem = new TextBox();
            this.lblItem = new Label();
            this.dataSet1 = new DataSet();
            this.dataTable1 = new DataTable();
            this.dataColumn1 = new DataColumn();
            this.dgCurrentProduct = new DataGridViewCheckBoxColumn();
            this.dgFileDescription = new DataGridViewTextBoxColumn();
            this.dgFileName = new DataGridViewTextBoxColumn();
            this.dgProductVersion = new DataGridViewTextBoxColumn();
            this.dgProductYear = new DataGridViewTextBoxColumn();
            this.dgDownloadOrder = new DataGridViewTextBoxColumn();
            this.dgCountryCondition = new DataGridViewComboBoxColumn();
            this.dgLanguageCondition = new DataGridViewComboBoxColumn();
            this.dgAdditionalCondition = new DataGridViewComboBoxColumn();
            this.dgDownloadID = new DataGridViewTextBoxColumn();
            this.pnlFooter.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((ISupportInitialize)(this.dgAvailableModules)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((ISupportInitialize)(this.dgProductDownload)).BeginInit();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.dataSet1)).BeginInit();
            ((ISupportInitialize)(this.dataTable1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.Add(this.btnSave);
            this.pnlFooter.Controls.Add(this.btnClose);
            this.pnlFooter.Dock = DockStyle.Bottom;
            this.pnlFooter.Location = new Point(0, 332);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new Size(851, 41);
            this.pnlFooter.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(293, 6);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.Location = new Point(764, 6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 62);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(851, 270);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dgAvailableModules);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(843, 244);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Available Modules";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dgAvailableModules
            // 
            this.dgAvailableModules.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgAvailableModules.Columns.AddRange(new DataGridViewColumn[] {
                this.dgViewModule,
                this.dgPrice,
                this.dgRenewPrice,
                this.dgID});
            this.dgAvailableModules.Dock = DockStyle.Fill;
            this.dgAvailableModules.Location = new Point(3, 3);
            this.dgAvailableModules.Name = "dgAvailableModules";
            this.dgAvailableModules.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgAvailableModules.Size = new Size(837, 238);
            this.dgAvailableModules.TabIndex = 0;
            this.dgAvailableModules.DoubleClick += new EventHandler(this.dgAvailableModules_DoubleClick);
            // 
            // dgViewModule
            // 
            this.dgViewModule.DataPropertyName = "Description";
            this.dgViewModule.HeaderText = "Description";
            this.dgViewModule.Name = "dgViewModule";
            // 
            // dgPrice
            // 
            this.dgPrice.DataPropertyName = "Price";
            this.dgPrice.HeaderText = "Price";
            this.dgPrice.Name = "dgPrice";
            // 
            // dgRenewPrice
            // 
            this.dgRenewPrice.DataPropertyName = "Renew Price";
            this.dgRenewPrice.HeaderText = "Renew Price";
            this.dgRenewPrice.Name = "dgRenewPrice";
            // 
            // dgID
            // 
            this.dgID.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dgID.DataPropertyName = "ID";
            this.dgID.HeaderText = "HiddenID";
            this.dgID.Name = "dgID";
            this.dgID.Resizable = DataGridViewTriState.False;
            this.dgID.Visible = false;
            this.dgID.Width = 50;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dgProductDownload);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(843, 244);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Product Download Details";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dgProductDownload
            // 
            this.dgProductDownload.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgProductDownload.Columns.AddRange(new DataGridViewColumn[] {
                this.dgCurrentProduct,
                this.dgFileDescription,
                this.dgFileName,
                this.dgProductVersion,
                this.dgProductYear,
                this.dgDownloadOrder,
                this.dgCountryCondition,
                this.dgLanguageCondition,
                this.dgAdditionalCondition,
                this.dgDownloadID});
            this.dgProductDownload.Dock = DockStyle.Fill;
            this.dgProductDownload.Location = new Point(3, 3);
            this.dgProductDownload.Name = "dgProductDownload";
            this.dgProductDownload.Size = new Size(837, 238);
            this.dgProductDownload.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtLPFileName);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txtLPMainModule);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.txtDescription);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txtItem);
            this.panel1.Controls.Add(this.lblItem);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(851, 62);
            this.panel1.TabIndex = 2;
            // 
            // txtLPFileName
            // 
            this.txtLPFileName.Location = new Point(357, 32);
            this.txtLPFileName.Name = "txtLPFileName";
            this.txtLPFileName.Size = new Size(100, 20);
            this.txtLPFileName.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(267, 35);
            this.label3.Name = "label3";
            this.label3.Size = new Size(70, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "LP File Name";
            // 
            // txtLPMainModule
            // 
            this.txtLPMainModule.Location = new Point(357, 6);
            this.txtLPMainModule.MaxLength = 6;
            this.txtLPMainModule.Name = "txtLPMainModule";
            this.txtLPMainModule.Size = new Size(100, 20);
            this.txtLPMainModule.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(267, 9);
            this.label2.Name = "label2";
            this.label2.Size = new Size(84, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "LP Main Module";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new Point(73, 32);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new Size(188, 20);
            this.txtDescription.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 34);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Description";
            // 
            // txtItem
            // 
            this.txtItem.Location = new Point(73, 6);
            this.txtItem.Name = "txtItem";
            this.txtItem.Size = new Size(188, 20);
            this.txtItem.TabIndex = 1;
            // 
            // lblItem
            // 
            this.lblItem.AutoSize = true;
            this.lblItem.Location = new Point(12, 9);
            this.lblItem.Name = "lblItem";
            this.lblItem.Size = new Size(27, 13);
            this.lblItem.TabIndex = 0;
            this.lblItem.Text = "Item";
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new DataTable[] {
                this.dataTable1});
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new DataColumn[] {
                this.dataColumn1});
            this.dataTable1.TableName = "Table1";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "Column1";
            this.dataColumn1.DataType = typeof(object);
            // 
            // dgCurrentProduct
            // 
            this.dgCurrentProduct.DataPropertyName = "Current Product";
            this.dgCurrentProduct.FalseValue = "false";
            this.dgCurrentProduct.HeaderText = "Current Product";
            this.dgCurrentProduct.Name = "dgCurrentProduct";
            this.dgCurrentProduct.TrueValue = "true";
            this.dgCurrentProduct.Width = 50;
            // 
            // dgFileDescription
            // 
            this.dgFileDescription.DataPropertyName = "File Description";
            this.dgFileDescription.HeaderText = "File Description";
            this.dgFileDescription.Name = "dgFileDescription";
            // 
            // dgFileName
            // 
            this.dgFileName.DataPropertyName = "File Name";
            this.dgFileName.HeaderText = "File Name";
            this.dgFileName.Name = "dgFileName";
            // 
            // dgProductVersion
            // 
            this.dgProductVersion.DataPropertyName = "Product Version";
            this.dgProductVersion.HeaderText = "Product Version";
            this.dgProductVersion.Name = "dgProductVersion";
            // 
            // dgProductYear
            // 
            this.dgProductYear.DataPropertyName = "Product Year";
            this.dgProductYear.HeaderText = "Year";
            this.dgProductYear.Name = "dgProductYear";
            this.dgProductYear.Width = 70;
            // 
            // dgDownloadOrder
            // 
            this.dgDownloadOrder.DataPropertyName = "Download Order";
            this.dgDownloadOrder.HeaderText = "Download Order";
            this.dgDownloadOrder.Name = "dgDownloadOrder";
            // 
            // dgCountryCondition
            // 
            this.dgCountryCondition.DataPropertyName = "CountryCondition";
            this.dgCountryCondition.HeaderText = "Country";
            this.dgCountryCondition.Name = "dgCountryCondition";
            // 
            // dgLanguageCondition
            // 
            this.dgLanguageCondition.DataPropertyName = "LanguageCondition";
            this.dgLanguageCondition.HeaderText = "Language";
            this.dgLanguageCondition.Name = "dgLanguageCondition";
            // 
            // dgAdditionalCondition
            // 
            this.dgAdditionalCondition.DataPropertyName = "AdditionalCondition";
            this.dgAdditionalCondition.HeaderText = "Additional";
            this.dgAdditionalCondition.Name = "dgAdditionalCondition";
            // 
            // dgDownloadID
            // 
            this.dgDownloadID.DataPropertyName = "ID";
            this.dgDownloadID.HeaderText = "ID";
            this.dgDownloadID.Name = "dgDownloadID";
            this.dgDownloadID.Visible = false;
            // 
            // ItemDetailsFrm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(851, 373);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlFooter);
            this.Name = "ItemDetailsFrm";
            this.Text = "ItemDetailsFrm";
            this.pnlFooter.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((ISupportInitialize)(this.dgAvailableModules)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((ISupportInitialize)(this.dgProductDownload)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.dataSet1)).EndInit();
            ((ISupportInitialize)(this.dataTable1)).EndInit();
            this.ResumeLayout(false);
        }

        public ItemDetailsFrm()
        {
            InitializeComponent();
            GridEditing.Attach(dgAvailableModules, dgProductDownload);
            _activeItem = null;
        }

        /// <summary>
        /// Same setup as the parameterless constructor, but the form becomes an MDI child of the
        /// given form. WinForms throws ArgumentException if that form is not an MDI container.
        /// </summary>
        public ItemDetailsFrm(Form mdiParent)
        {
            InitializeComponent();
            GridEditing.Attach(dgAvailableModules, dgProductDownload);
            MdiParent = mdiParent;
            _activeItem = null;
        }

        /// <summary>
        /// Each call builds new tables and replaces all three data sources, so any grid edits not
        /// yet saved are discarded. btnSave_Click calls it again after saving.
        /// </summary>
        public void setActiveItem(Item activeItem)
        {
            _activeItem = activeItem;
            txtItem.Text = _activeItem.getItemID();
            txtDescription.Text = _activeItem.getDescription();
            txtLPMainModule.Text = _activeItem.getLPMainModuleCode();
            txtLPFileName.Text = _activeItem.getLPProjectFileName();

            // Columns added without a type are strings, so the module IDs are stored here as text.
            // The combo cells' values are compared against this text.
            DataView moduleItemsView = new DataView();
            moduleItemsView.Table = new DataTable("MOdules");
            moduleItemsView.Table.Columns.Add("ID");
            moduleItemsView.Table.Columns.Add("Description");
            ModuleItems modules = new ModuleItemDM().LoadModuleItems(new SqlConnection(Globals.connectionString), "");
            foreach (ModuleItem mdl in modules)
            {
                DataRow dtRow = moduleItemsView.Table.NewRow();
                dtRow["ID"] = mdl.getID();
                dtRow["Description"] = mdl.getDescription();
                moduleItemsView.Table.Rows.Add(dtRow);
            }
            // The module column and all three condition columns share this one view, so they all
            // offer the same list of module items. A cell value whose ID is not in this list makes
            // the DataGridView raise its DataError event.
            dgViewModule.DataSource = moduleItemsView;
            dgViewModule.DisplayMember = "Description";
            dgViewModule.ValueMember = "ID";

            dgCountryCondition.DataSource = moduleItemsView;
            dgCountryCondition.DisplayMember = "Description";
            dgCountryCondition.ValueMember = "ID";

            dgLanguageCondition.DataSource = moduleItemsView;
            dgLanguageCondition.DisplayMember = "Description";
            dgLanguageCondition.ValueMember = "ID";

            dgAdditionalCondition.DataSource = moduleItemsView;
            dgAdditionalCondition.DisplayMember = "Description";
            dgAdditionalCondition.ValueMember = "ID";

            DataView moduleView = new DataView();
            moduleView.Table = new DataTable("AvailableModules");
            moduleView.Table.Columns.Add("ID");
            moduleView.Table.Columns.Add("Description");
            moduleView.Table.Columns.Add("Price");
            moduleView.Table.Columns.Add("Renew Price");
            // Each row's ID is the link's own ID. It lands in the hidden dgID column, and Save
            // uses it to find the existing link.
            foreach (ItemModuleLink availableModule in _activeItem.getItemModuleLinks())
            {
                DataRow dtRow = moduleView.Table.NewRow();
                dtRow["ID"] = availableModule.getID();
                // This holds the module item ID rather than any text. dgViewModule binds to
                // "Description" with ValueMember "ID", so a stored value of 7, for example, is
                // shown as the description of module item 7.
                dtRow["Description"] = availableModule.getModuleItemID();
                dtRow["Price"] = availableModule.getPrice();
                dtRow["Renew Price"] = availableModule.getRenewalPrice();
                moduleView.Table.Rows.Add(dtRow);
            }
            dgAvailableModules.DataSource = moduleView;

            DataView productDownloadView = new DataView();
            productDownloadView.Table = new DataTable("ProductDownloads");
            productDownloadView.Table.Columns.Add("Current Product", typeof(bool)).DefaultValue = false;
            productDownloadView.Table.Columns.Add("File Description");
            productDownloadView.Table.Columns.Add("File Name");
            productDownloadView.Table.Columns.Add("Product Version");
            productDownloadView.Table.Columns.Add("Product Year");
            productDownloadView.Table.Columns.Add("Download Order");
            productDownloadView.Table.Columns.Add("CountryCondition");
            productDownloadView.Table.Columns.Add("LanguageCondition");
            productDownloadView.Table.Columns.Add("AdditionalCondition");
            productDownloadView.Table.Columns.Add("ID");
            foreach (ProductDownload productDownload in _activeItem.getProductDownloads())
            {
                DataRow dtRow = productDownloadView.Table.NewRow();
                // The table column is typed, so that the check box column shows it ticked on Mono
                // as on .NET; the value's text, "True" or "False", lets bool.Parse read it back on
                // save. A new row starts at false.
                dtRow["Current Product"] = productDownload.GetIsCurrentProduct();
                dtRow["File Description"] = productDownload.getFileDescription();
                dtRow["File Name"] = productDownload.getFileName();
                dtRow["Product Version"] = productDownload.getProductVersion();
                dtRow["Product Year"] = productDownload.getProductYear();
                dtRow["Download Order"] = productDownload.getDownloadOrder();
                // A null condition leaves the cell DBNull, which shows as blank. On save,
                // DBNull.ToString() gives "", so the condition setter is skipped.
                if (productDownload.getCountryCondition() != null)
                {
                    dtRow["CountryCondition"] = productDownload.getCountryCondition().getID();
                }
                if (productDownload.getLanguageCondition() != null)
                {
                    dtRow["LanguageCondition"] = productDownload.getLanguageCondition().getID();
                }
                if (productDownload.getAdditionalCondition() != null)
                {
                    dtRow["AdditionalCondition"] = productDownload.getAdditionalCondition().getID();
                }
                dtRow["ID"] = productDownload.getID();
                productDownloadView.Table.Rows.Add(dtRow);
            }
            dgProductDownload.DataSource = productDownloadView;
        }

        private void dgAvailableModules_DoubleClick(object sender, EventArgs e)
        {

        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// One connection is opened here and used for the condition lookups and for SaveItem.
        /// finally closes it even if a Parse throws, and the exception then propagates, so the
        /// reload at the end is skipped.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SqlConnection myConnection = new SqlConnection(Globals.connectionString);
            myConnection.Open();
            try
            {
                // The header fields are copied first, before any grid row is read.
                _activeItem.setItemID(txtItem.Text);
                _activeItem.setDescription(txtDescription.Text);
                _activeItem.setLPMainModuleCode(txtLPMainModule.Text);
                _activeItem.setLPProjectFileName(txtLPFileName.Text);

                foreach (DataGridViewRow dgrTemp in dgAvailableModules.Rows)
                {
                    // Skips the grid's empty new-row placeholder, whose combo cell is still null, and a
                    // blank row stored for it.
                    if (dgrTemp.Cells["dgViewModule"].Value != null && dgrTemp.Cells["dgViewModule"].Value != DBNull.Value)
                    {
                        ItemModuleLink mdlLink = new ItemModuleLink();
                        // A blank hidden ID marks a row typed into the grid. A stored ID picks the
                        // existing link from the item, so the changes below edit that link.
                        if (dgrTemp.Cells["dgID"].Value.ToString() != "")
                        {
                            mdlLink = _activeItem.getItemModuleLinkByID(int.Parse(dgrTemp.Cells["dgID"].Value.ToString()));
                        }
                        mdlLink.setItemID(_activeItem.getInItemID());
                        // The combo value is the module ID text taken from the lookup's
                        // ValueMember; for example, "7" is parsed to 7.
                        mdlLink.setModuleItemID(int.Parse(dgrTemp.Cells["dgViewModule"].Value.ToString()));
                        // A blank price cell leaves the link's current price unchanged. Non-blank
                        // prices are parsed with float.Parse, which follows the current culture's
                        // decimal separator.
                        if (dgrTemp.Cells["dgPrice"].Value.ToString() != "")
                        {
                            mdlLink.setPrice(float.Parse(dgrTemp.Cells["dgPrice"].Value.ToString()));
                        }
                        if (dgrTemp.Cells["dgRenewPrice"].Value.ToString() != "")
                        {
                            mdlLink.setRenewalPrice(float.Parse(dgrTemp.Cells["dgRenewPrice"].Value.ToString()));
                        }
                        // The ID decides whether the link is added or updated; only -1 leads to
                        // addItemModuleLink.
                        if (mdlLink.getID() == -1)
                        {
                            _activeItem.addItemModuleLink(mdlLink);
                        }
                        else
                        {
                            _activeItem.updateItemModuleLink(mdlLink);
                        }
                    }
                }

                foreach (DataGridViewRow dgrTemp in dgProductDownload.Rows)
                {
                    // File name is the field that decides whether a row is saved at all. The new-row
                    // placeholder has null here, a blank row stored for it DBNull, and both are skipped.
                    if (dgrTemp.Cells["dgFileName"].Value != null && dgrTemp.Cells["dgFileName"].Value != DBNull.Value)
                    {
                        ProductDownload prdDownload = new ProductDownload();
                        // Same matching as for module links: a blank hidden ID means a new
                        // download, and otherwise the existing one is fetched from the item.
                        if (dgrTemp.Cells["dgDownloadID"].Value.ToString() != "")
                        {
                            prdDownload = _activeItem.getProductDownloadByID(int.Parse(dgrTemp.Cells["dgDownloadID"].Value.ToString()));
                        }
                        prdDownload.setExID(_activeItem.getInItemID());
                        prdDownload.SetIsCurrentProduct(bool.Parse(dgrTemp.Cells["dgCurrentProduct"].Value.ToString()));
                        prdDownload.setFileDescription(dgrTemp.Cells["dgFileDescription"].Value.ToString());
                        prdDownload.setFileName(dgrTemp.Cells["dgFileName"].Value.ToString());
                        // Version, year and order must hold numbers in every row that has a file
                        // name. An empty cell makes Parse throw, which ends the save before
                        // SaveItem runs.
                        prdDownload.setProductVersion(float.Parse(dgrTemp.Cells["dgProductVersion"].Value.ToString()));
                        prdDownload.setProductYear(int.Parse(dgrTemp.Cells["dgProductYear"].Value.ToString()));
                        prdDownload.setDownloadOrder(int.Parse(dgrTemp.Cells["dgDownloadOrder"].Value.ToString()));
                        if (dgrTemp.Cells["dgCountryCondition"].Value.ToString() != "")
                        {
                            // The condition ID is turned back into a full ModuleItem by loading it
                            // on the open connection. A blank cell skips the setter, so whatever
                            // condition the download object already holds is kept.
                            prdDownload.setCountryCondition(new ModuleItemDM().LoadModuleItemByID(new ModuleItem(int.Parse(dgrTemp.Cells["dgCountryCondition"].Value.ToString()), -1), myConnection));
                        }
                        if (dgrTemp.Cells["dgLanguageCondition"].Value.ToString() != "")
                        {
                            prdDownload.setLanguageCondition(new ModuleItemDM().LoadModuleItemByID(new ModuleItem(int.Parse(dgrTemp.Cells["dgLanguageCondition"].Value.ToString()), -1), myConnection));
                        }
                        if (dgrTemp.Cells["dgAdditionalCondition"].Value.ToString() != "")
                        {
                            prdDownload.setAdditionalCondition(new ModuleItemDM().LoadModuleItemByID(new ModuleItem(int.Parse(dgrTemp.Cells["dgAdditionalCondition"].Value.ToString()), -1), myConnection));
                        }
                        // As with links, an ID of -1 adds the download and any other ID updates
                        // it.
                        if (prdDownload.getID() == -1)
                        {
                            _activeItem.addProductDownload(prdDownload);
                        }
                        else
                        {
                            _activeItem.updateProductDownload(prdDownload);
                        }
                    }
                }

                // Everything above only changed the in-memory Item; this call, on the same
                // connection, is what writes to the database.
                _activeItem.SaveItem(myConnection);
            }
            finally
            {
                myConnection.Close();
            }
            // Shows the stored rows with their new IDs, so that a second Save updates them.
            setActiveItem(_activeItem);
        }
    }
}
