namespace VeldeRex
{
    partial class Import_ProspectsFRM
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Import_ProspectsFRM));
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPreferences = new System.Windows.Forms.TabPage();
            this.pnlFile = new System.Windows.Forms.Panel();
            this.lblFileName = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.pnlDatabase = new System.Windows.Forms.Panel();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblLoginName = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtLoginName = new System.Windows.Forms.TextBox();
            this.cmbSqlServer = new System.Windows.Forms.ComboBox();
            this.lblSQLServer = new System.Windows.Forms.Label();
            this.radFile = new System.Windows.Forms.RadioButton();
            this.radDatabase = new System.Windows.Forms.RadioButton();
            this.tabFileDetails = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkFirstAsHeader = new System.Windows.Forms.CheckBox();
            this.dgPreview = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.tabFieldMapping = new System.Windows.Forms.TabPage();
            this.chkAddFieldMapSaving = new System.Windows.Forms.CheckBox();
            this.chkAssignIDs = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dgFieldMapping = new System.Windows.Forms.DataGridView();
            this.tabTransfering = new System.Windows.Forms.TabPage();
            this.lblStatus = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.progBarTransfer = new System.Windows.Forms.ProgressBar();
            this.tabPossibleDuplicates = new System.Windows.Forms.TabPage();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.label4 = new System.Windows.Forms.Label();
            this.tabPageProcess = new System.Windows.Forms.TabPage();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabPreferences.SuspendLayout();
            this.pnlFile.SuspendLayout();
            this.pnlDatabase.SuspendLayout();
            this.tabFileDetails.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgPreview)).BeginInit();
            this.tabFieldMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgFieldMapping)).BeginInit();
            this.tabTransfering.SuspendLayout();
            this.tabPossibleDuplicates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.tabPageProcess.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(733, 340);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPreferences);
            this.tabControl.Controls.Add(this.tabFileDetails);
            this.tabControl.Controls.Add(this.tabFieldMapping);
            this.tabControl.Controls.Add(this.tabTransfering);
            this.tabControl.Controls.Add(this.tabPossibleDuplicates);
            this.tabControl.Controls.Add(this.tabPageProcess);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(816, 322);
            this.tabControl.TabIndex = 2;
            // 
            // tabPreferences
            // 
            this.tabPreferences.Controls.Add(this.pnlFile);
            this.tabPreferences.Controls.Add(this.pnlDatabase);
            this.tabPreferences.Controls.Add(this.radFile);
            this.tabPreferences.Controls.Add(this.radDatabase);
            this.tabPreferences.Location = new System.Drawing.Point(4, 22);
            this.tabPreferences.Name = "tabPreferences";
            this.tabPreferences.Padding = new System.Windows.Forms.Padding(3);
            this.tabPreferences.Size = new System.Drawing.Size(808, 296);
            this.tabPreferences.TabIndex = 0;
            this.tabPreferences.Text = "Preferences";
            this.tabPreferences.UseVisualStyleBackColor = true;
            // 
            // pnlFile
            // 
            this.pnlFile.Controls.Add(this.lblFileName);
            this.pnlFile.Controls.Add(this.txtFileName);
            this.pnlFile.Controls.Add(this.btnOpenFile);
            this.pnlFile.Enabled = false;
            this.pnlFile.Location = new System.Drawing.Point(419, 42);
            this.pnlFile.Name = "pnlFile";
            this.pnlFile.Size = new System.Drawing.Size(373, 91);
            this.pnlFile.TabIndex = 5;
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(12, 37);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(23, 13);
            this.lblFileName.TabIndex = 2;
            this.lblFileName.Text = "File";
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(41, 34);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(287, 20);
            this.txtFileName.TabIndex = 1;
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenFile.Image")));
            this.btnOpenFile.Location = new System.Drawing.Point(334, 32);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(27, 23);
            this.btnOpenFile.TabIndex = 0;
            this.btnOpenFile.UseVisualStyleBackColor = true;
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // pnlDatabase
            // 
            this.pnlDatabase.Controls.Add(this.lblPassword);
            this.pnlDatabase.Controls.Add(this.lblLoginName);
            this.pnlDatabase.Controls.Add(this.txtPassword);
            this.pnlDatabase.Controls.Add(this.txtLoginName);
            this.pnlDatabase.Controls.Add(this.cmbSqlServer);
            this.pnlDatabase.Controls.Add(this.lblSQLServer);
            this.pnlDatabase.Location = new System.Drawing.Point(19, 42);
            this.pnlDatabase.Name = "pnlDatabase";
            this.pnlDatabase.Size = new System.Drawing.Size(384, 91);
            this.pnlDatabase.TabIndex = 4;
            // 
            // lblPassword
            // 
            this.lblPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(71, 63);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(53, 13);
            this.lblPassword.TabIndex = 5;
            this.lblPassword.Text = "Password";
            // 
            // lblLoginName
            // 
            this.lblLoginName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLoginName.AutoSize = true;
            this.lblLoginName.Location = new System.Drawing.Point(71, 37);
            this.lblLoginName.Name = "lblLoginName";
            this.lblLoginName.Size = new System.Drawing.Size(64, 13);
            this.lblLoginName.TabIndex = 4;
            this.lblLoginName.Text = "Login Name";
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPassword.Location = new System.Drawing.Point(150, 60);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(231, 20);
            this.txtPassword.TabIndex = 3;
            // 
            // txtLoginName
            // 
            this.txtLoginName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLoginName.Location = new System.Drawing.Point(150, 34);
            this.txtLoginName.Name = "txtLoginName";
            this.txtLoginName.Size = new System.Drawing.Size(231, 20);
            this.txtLoginName.TabIndex = 2;
            // 
            // cmbSqlServer
            // 
            this.cmbSqlServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSqlServer.FormattingEnabled = true;
            this.cmbSqlServer.Location = new System.Drawing.Point(150, 7);
            this.cmbSqlServer.Name = "cmbSqlServer";
            this.cmbSqlServer.Size = new System.Drawing.Size(231, 21);
            this.cmbSqlServer.TabIndex = 1;
            // 
            // lblSQLServer
            // 
            this.lblSQLServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSQLServer.AutoSize = true;
            this.lblSQLServer.Location = new System.Drawing.Point(71, 10);
            this.lblSQLServer.Name = "lblSQLServer";
            this.lblSQLServer.Size = new System.Drawing.Size(62, 13);
            this.lblSQLServer.TabIndex = 0;
            this.lblSQLServer.Text = "SQL Server";
            // 
            // radFile
            // 
            this.radFile.Location = new System.Drawing.Point(419, 12);
            this.radFile.Name = "radFile";
            this.radFile.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.radFile.Size = new System.Drawing.Size(328, 24);
            this.radFile.TabIndex = 3;
            this.radFile.Text = "Import Data from File";
            this.radFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.radFile.UseVisualStyleBackColor = true;
            // 
            // radDatabase
            // 
            this.radDatabase.Checked = true;
            this.radDatabase.Location = new System.Drawing.Point(19, 16);
            this.radDatabase.Name = "radDatabase";
            this.radDatabase.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.radDatabase.Size = new System.Drawing.Size(334, 20);
            this.radDatabase.TabIndex = 2;
            this.radDatabase.TabStop = true;
            this.radDatabase.Text = "Import Data from Database";
            this.radDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.radDatabase.UseVisualStyleBackColor = true;
            this.radDatabase.CheckedChanged += new System.EventHandler(this.radDatabase_CheckedChanged);
            // 
            // tabFileDetails
            // 
            this.tabFileDetails.Controls.Add(this.groupBox1);
            this.tabFileDetails.Location = new System.Drawing.Point(4, 22);
            this.tabFileDetails.Name = "tabFileDetails";
            this.tabFileDetails.Padding = new System.Windows.Forms.Padding(3);
            this.tabFileDetails.Size = new System.Drawing.Size(808, 296);
            this.tabFileDetails.TabIndex = 1;
            this.tabFileDetails.Text = "File Details";
            this.tabFileDetails.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkFirstAsHeader);
            this.groupBox1.Controls.Add(this.dgPreview);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(19, 17);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(773, 273);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Import Details";
            // 
            // chkFirstAsHeader
            // 
            this.chkFirstAsHeader.AutoSize = true;
            this.chkFirstAsHeader.Location = new System.Drawing.Point(9, 19);
            this.chkFirstAsHeader.Name = "chkFirstAsHeader";
            this.chkFirstAsHeader.Size = new System.Drawing.Size(154, 17);
            this.chkFirstAsHeader.TabIndex = 4;
            this.chkFirstAsHeader.Text = "Import First Row as Header";
            this.chkFirstAsHeader.UseVisualStyleBackColor = true;
            this.chkFirstAsHeader.CheckedChanged += new System.EventHandler(this.chkFirstAsHeader_CheckedChanged);
            // 
            // dgPreview
            // 
            this.dgPreview.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgPreview.Location = new System.Drawing.Point(6, 55);
            this.dgPreview.Name = "dgPreview";
            this.dgPreview.Size = new System.Drawing.Size(761, 212);
            this.dgPreview.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Data Preview";
            // 
            // tabFieldMapping
            // 
            this.tabFieldMapping.Controls.Add(this.chkAddFieldMapSaving);
            this.tabFieldMapping.Controls.Add(this.chkAssignIDs);
            this.tabFieldMapping.Controls.Add(this.label2);
            this.tabFieldMapping.Controls.Add(this.dgFieldMapping);
            this.tabFieldMapping.Location = new System.Drawing.Point(4, 22);
            this.tabFieldMapping.Name = "tabFieldMapping";
            this.tabFieldMapping.Size = new System.Drawing.Size(808, 296);
            this.tabFieldMapping.TabIndex = 2;
            this.tabFieldMapping.Text = "Field Mapping";
            this.tabFieldMapping.UseVisualStyleBackColor = true;
            // 
            // chkAddFieldMapSaving
            // 
            this.chkAddFieldMapSaving.AutoSize = true;
            this.chkAddFieldMapSaving.Location = new System.Drawing.Point(19, 101);
            this.chkAddFieldMapSaving.Name = "chkAddFieldMapSaving";
            this.chkAddFieldMapSaving.Size = new System.Drawing.Size(130, 17);
            this.chkAddFieldMapSaving.TabIndex = 3;
            this.chkAddFieldMapSaving.Text = "Add Field Map Saving";
            this.chkAddFieldMapSaving.UseVisualStyleBackColor = true;
            // 
            // chkAssignIDs
            // 
            this.chkAssignIDs.AutoSize = true;
            this.chkAssignIDs.Location = new System.Drawing.Point(19, 69);
            this.chkAssignIDs.Name = "chkAssignIDs";
            this.chkAssignIDs.Size = new System.Drawing.Size(140, 17);
            this.chkAssignIDs.TabIndex = 2;
            this.chkAssignIDs.Text = "Assign ID\'s to Prospects";
            this.chkAssignIDs.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(215, 85);
            this.label2.TabIndex = 1;
            this.label2.Text = "Assign the fields from the original file or database and what fields they will be reporting to in the temporary d table";
            // 
            // dgFieldMapping
            // 
            this.dgFieldMapping.AllowUserToAddRows = false;
            this.dgFieldMapping.AllowUserToDeleteRows = false;
            this.dgFieldMapping.Location = new System.Drawing.Point(251, 12);
            this.dgFieldMapping.Name = "dgFieldMapping";
            this.dgFieldMapping.RowHeadersVisible = false;
            this.dgFieldMapping.Size = new System.Drawing.Size(387, 272);
            this.dgFieldMapping.TabIndex = 0;
            this.dgFieldMapping.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgFieldMapping_DataBindingComplete);
            // 
            // tabTransfering
            // 
            this.tabTransfering.Controls.Add(this.lblStatus);
            this.tabTransfering.Controls.Add(this.label3);
            this.tabTransfering.Controls.Add(this.progBarTransfer);
            this.tabTransfering.Location = new System.Drawing.Point(4, 22);
            this.tabTransfering.Name = "tabTransfering";
            this.tabTransfering.Padding = new System.Windows.Forms.Padding(3);
            this.tabTransfering.Size = new System.Drawing.Size(808, 296);
            this.tabTransfering.TabIndex = 4;
            this.tabTransfering.Text = "Transfering";
            this.tabTransfering.UseVisualStyleBackColor = true;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(240, 172);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(117, 13);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.Text = "Transferring Prospect : ";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(69, 94);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(675, 26);
            this.label3.TabIndex = 1;
            this.label3.Text = "Transfering Data into temporary tables in Customer Service Manager";
            // 
            // progBarTransfer
            // 
            this.progBarTransfer.Location = new System.Drawing.Point(9, 135);
            this.progBarTransfer.Name = "progBarTransfer";
            this.progBarTransfer.Size = new System.Drawing.Size(783, 23);
            this.progBarTransfer.TabIndex = 0;
            // 
            // tabPossibleDuplicates
            // 
            this.tabPossibleDuplicates.Controls.Add(this.dataGridView1);
            this.tabPossibleDuplicates.Controls.Add(this.label4);
            this.tabPossibleDuplicates.Location = new System.Drawing.Point(4, 22);
            this.tabPossibleDuplicates.Name = "tabPossibleDuplicates";
            this.tabPossibleDuplicates.Size = new System.Drawing.Size(808, 296);
            this.tabPossibleDuplicates.TabIndex = 3;
            this.tabPossibleDuplicates.Text = "Possible Duplicates";
            this.tabPossibleDuplicates.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(28, 42);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(777, 251);
            this.dataGridView1.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(25, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(350, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "The following Individuals have been flagged as being possible duplicates";
            // 
            // tabPageProcess
            // 
            this.tabPageProcess.Controls.Add(this.progressBar1);
            this.tabPageProcess.Controls.Add(this.btnImport);
            this.tabPageProcess.Location = new System.Drawing.Point(4, 22);
            this.tabPageProcess.Name = "tabPageProcess";
            this.tabPageProcess.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageProcess.Size = new System.Drawing.Size(808, 296);
            this.tabPageProcess.TabIndex = 5;
            this.tabPageProcess.Text = "Process";
            this.tabPageProcess.UseVisualStyleBackColor = true;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(23, 118);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(769, 23);
            this.progressBar1.TabIndex = 6;
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnImport.Location = new System.Drawing.Point(278, 52);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(249, 51);
            this.btnImport.TabIndex = 5;
            this.btnImport.Text = "Complete";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNext.Location = new System.Drawing.Point(294, 339);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 3;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPrevious.Enabled = false;
            this.btnPrevious.Location = new System.Drawing.Point(202, 339);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(75, 23);
            this.btnPrevious.TabIndex = 4;
            this.btnPrevious.Text = "Previous";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // Import_ProspectsFRM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(840, 375);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "Import_ProspectsFRM";
            this.Text = "Import Prospects";
            this.Load += new System.EventHandler(this.Import_ProspectsFRM_Load);
            this.tabControl.ResumeLayout(false);
            this.tabPreferences.ResumeLayout(false);
            this.pnlFile.ResumeLayout(false);
            this.pnlFile.PerformLayout();
            this.pnlDatabase.ResumeLayout(false);
            this.pnlDatabase.PerformLayout();
            this.tabFileDetails.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgPreview)).EndInit();
            this.tabFieldMapping.ResumeLayout(false);
            this.tabFieldMapping.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgFieldMapping)).EndInit();
            this.tabTransfering.ResumeLayout(false);
            this.tabTransfering.PerformLayout();
            this.tabPossibleDuplicates.ResumeLayout(false);
            this.tabPossibleDuplicates.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.tabPageProcess.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPreferences;
        private System.Windows.Forms.Panel pnlFile;
        private System.Windows.Forms.Panel pnlDatabase;
        private System.Windows.Forms.ComboBox cmbSqlServer;
        private System.Windows.Forms.Label lblSQLServer;
        private System.Windows.Forms.RadioButton radFile;
        private System.Windows.Forms.RadioButton radDatabase;
        private System.Windows.Forms.TabPage tabFileDetails;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Button btnOpenFile;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblLoginName;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtLoginName;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkFirstAsHeader;
        private System.Windows.Forms.DataGridView dgPreview;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabFieldMapping;
        private System.Windows.Forms.DataGridView dgFieldMapping;
        private System.Windows.Forms.TabPage tabPossibleDuplicates;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabPage tabTransfering;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ProgressBar progBarTransfer;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.CheckBox chkAssignIDs;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tabPageProcess;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.CheckBox chkAddFieldMapSaving;
    }
}
