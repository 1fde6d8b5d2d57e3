namespace VeldeRex
{
    partial class CustomerProducts
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblCustomer = new System.Windows.Forms.Label();
            this.txtCustomer = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblProducts = new System.Windows.Forms.Label();
            this.dgvCustProducts = new System.Windows.Forms.DataGridView();
            this.dgViewItems = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgCopyProtection = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgInstallCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgExpiryDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgModules = new System.Windows.Forms.DataGridView();
            this.CreateKey = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgDemo = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgDemoLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgModule = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgActivationKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnCreateKey = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCustProducts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgModules)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCustomer
            // 
            this.lblCustomer.AutoSize = true;
            this.lblCustomer.Location = new System.Drawing.Point(12, 9);
            this.lblCustomer.Name = "lblCustomer";
            this.lblCustomer.Size = new System.Drawing.Size(51, 13);
            this.lblCustomer.TabIndex = 0;
            this.lblCustomer.Text = "Customer";
            // 
            // txtCustomer
            // 
            this.txtCustomer.Location = new System.Drawing.Point(69, 6);
            this.txtCustomer.Name = "txtCustomer";
            this.txtCustomer.Size = new System.Drawing.Size(478, 20);
            this.txtCustomer.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(757, 394);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblProducts
            // 
            this.lblProducts.AutoSize = true;
            this.lblProducts.Location = new System.Drawing.Point(12, 39);
            this.lblProducts.Name = "lblProducts";
            this.lblProducts.Size = new System.Drawing.Size(49, 13);
            this.lblProducts.TabIndex = 3;
            this.lblProducts.Text = "Products";
            // 
            // dgvCustProducts
            // 
            this.dgvCustProducts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top    | System.Windows.Forms.AnchorStyles.Left)   | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvCustProducts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCustProducts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgViewItems,
            this.dgCopyProtection,
            this.dgInstallCode,
            this.dgExpiryDate,
            this.dgSerialNumber,
            this.dgID});
            this.dgvCustProducts.Location = new System.Drawing.Point(12, 55);
            this.dgvCustProducts.Name = "dgvCustProducts";
            this.dgvCustProducts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCustProducts.Size = new System.Drawing.Size(820, 160);
            this.dgvCustProducts.TabIndex = 4;
            this.dgvCustProducts.SelectionChanged += new System.EventHandler(this.dgvCustProducts_SelectionChanged);
            // 
            // dgViewItems
            // 
            this.dgViewItems.DataPropertyName = "Description";
            this.dgViewItems.HeaderText = "Product";
            this.dgViewItems.Name = "dgViewItems";
            this.dgViewItems.Width = 200;
            // 
            // dgCopyProtection
            // 
            this.dgCopyProtection.DataPropertyName = "HardwareID";
            this.dgCopyProtection.HeaderText = "Copy Protection";
            this.dgCopyProtection.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6"});
            this.dgCopyProtection.Name = "dgCopyProtection";
            this.dgCopyProtection.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgCopyProtection.Width = 75;
            // 
            // dgInstallCode
            // 
            this.dgInstallCode.DataPropertyName = "InstallCode";
            this.dgInstallCode.HeaderText = "Install Code";
            this.dgInstallCode.Name = "dgInstallCode";
            // 
            // dgExpiryDate
            // 
            this.dgExpiryDate.DataPropertyName = "ExpiryDate";
            dataGridViewCellStyle1.Format = "d";
            dataGridViewCellStyle1.NullValue = null;
            this.dgExpiryDate.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgExpiryDate.HeaderText = "ExpiryDate";
            this.dgExpiryDate.Name = "dgExpiryDate";
            // 
            // dgSerialNumber
            // 
            this.dgSerialNumber.DataPropertyName = "SerialNumber";
            this.dgSerialNumber.HeaderText = "Serial Number";
            this.dgSerialNumber.Name = "dgSerialNumber";
            this.dgSerialNumber.Width = 250;
            // 
            // dgID
            // 
            this.dgID.DataPropertyName = "ID";
            this.dgID.HeaderText = "ID";
            this.dgID.Name = "dgID";
            this.dgID.Visible = false;
            // 
            // dgModules
            // 
            this.dgModules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgModules.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgModules.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CreateKey,
            this.dgDemo,
            this.dgDemoLength,
            this.dgModule,
            this.dgActivationKey,
            this.dgValue,
            this.ID});
            this.dgModules.Location = new System.Drawing.Point(15, 221);
            this.dgModules.Name = "dgModules";
            this.dgModules.Size = new System.Drawing.Size(725, 195);
            this.dgModules.TabIndex = 5;
            // 
            // CreateKey
            // 
            this.CreateKey.HeaderText = "CreateKey";
            this.CreateKey.Name = "CreateKey";
            this.CreateKey.Width = 70;
            // 
            // dgDemo
            // 
            this.dgDemo.DataPropertyName = "Demo";
            this.dgDemo.HeaderText = "Demo";
            this.dgDemo.Name = "dgDemo";
            this.dgDemo.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgDemo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dgDemo.Width = 50;
            // 
            // dgDemoLength
            // 
            this.dgDemoLength.HeaderText = "Demo Length";
            this.dgDemoLength.Name = "dgDemoLength";
            this.dgDemoLength.Width = 50;
            // 
            // dgModule
            // 
            this.dgModule.DataPropertyName = "Description";
            this.dgModule.HeaderText = "Module";
            this.dgModule.Name = "dgModule";
            this.dgModule.Width = 150;
            // 
            // dgActivationKey
            // 
            this.dgActivationKey.DataPropertyName = "Activation Key";
            this.dgActivationKey.HeaderText = "ActivationKey";
            this.dgActivationKey.Name = "dgActivationKey";
            this.dgActivationKey.Width = 250;
            // 
            // dgValue
            // 
            this.dgValue.DataPropertyName = "Value";
            this.dgValue.HeaderText = "Value";
            this.dgValue.Name = "dgValue";
            this.dgValue.Visible = false;
            // 
            // ID
            // 
            this.ID.DataPropertyName = "ID";
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            this.ID.Visible = false;
            // 
            // btnCreateKey
            // 
            this.btnCreateKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreateKey.Location = new System.Drawing.Point(757, 245);
            this.btnCreateKey.Name = "btnCreateKey";
            this.btnCreateKey.Size = new System.Drawing.Size(75, 23);
            this.btnCreateKey.TabIndex = 6;
            this.btnCreateKey.Text = "Create Keys";
            this.btnCreateKey.UseVisualStyleBackColor = true;
            this.btnCreateKey.Click += new System.EventHandler(this.btnCreateKey_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(757, 274);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(757, 303);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 35);
            this.btnDelete.TabIndex = 8;
            this.btnDelete.Text = "Delete Product";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // CustomerProducts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(844, 429);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCreateKey);
            this.Controls.Add(this.dgModules);
            this.Controls.Add(this.dgvCustProducts);
            this.Controls.Add(this.lblProducts);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtCustomer);
            this.Controls.Add(this.lblCustomer);
            this.MinimumSize = new System.Drawing.Size(695, 439);
            this.Name = "CustomerProducts";
            this.Text = "CustomerProducts";
            ((System.ComponentModel.ISupportInitialize)(this.dgvCustProducts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgModules)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblCustomer;
        private System.Windows.Forms.TextBox txtCustomer;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblProducts;
        private System.Windows.Forms.DataGridView dgvCustProducts;
        private System.Windows.Forms.DataGridView dgModules;
        private System.Windows.Forms.Button btnCreateKey;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.DataGridViewCheckBoxColumn CreateKey;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dgDemo;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgDemoLength;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgModule;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgActivationKey;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgViewItems;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgCopyProtection;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgInstallCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgExpiryDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgSerialNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgID;
        private System.Windows.Forms.Button btnDelete;
    }
}
