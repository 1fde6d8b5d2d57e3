/*
 * Shows the modules assigned to one customer product in a grid and turns the rows the user checks
 * into activation keys. setActiveCustomerProduct must run first. It fills the module lookup and
 * loads the grid through the MDI parent's shared connection, and btnGenerateKeys_Click reads those
 * grid rows. That handler writes two XML files to the working directory and runs an external
 * generator on the order file. It then waits for the generator, parses its result file and writes
 * each returned key into the matching checked row. Grid columns are read by index, so their order
 * in InitializeComponent matters.
 */
using DorraTecDLL.Data;
using DorraTecDLL.Business;
using DorraTecDLL.Business.Lists;
using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Diagnostics;

namespace VeldeRex
{
	public class CustomerProductDetailsFRM : Form
	{
        private IContainer components = null;

        /// <summary>
        /// The designer text is replaced by the assignment number when setActiveCustomerProduct
        /// runs.
        /// </summary>
        private TextBox textBox1;

        private Label label1;

        private DataGridView dataGridView1;

        private Button button1;

        private Button btnGenerateKeys;

		private Button button3;

		/// <summary>
		/// Column 0. Its cell value is compared with the string "True" to pick the rows that get a
		/// key, and it is set back to false once a key arrives.
		/// </summary>
		private DataGridViewCheckBoxColumn GenerateKey;

		private DataGridViewTextBoxColumn KeyValue;

		/// <summary>
		/// Column 2, bound to Descr1, which the query fills with the module item ID; the lookup
		/// built in setActiveCustomerProduct turns that ID into description text.
		/// </summary>
		private DataGridViewComboBoxColumn dgModuleDescription;

		/// <summary>
		/// Column 3 receives each generated key; ReadOnly only stops the user from editing it, not
		/// the code.
		/// </summary>
		private DataGridViewTextBoxColumn dgColumnActivationKey;

		private DataGridViewTextBoxColumn dgFileID;

		public CustomerProductDetailsFRM()
		{
			this.InitializeComponent();
			GridEditing.Attach(this.dataGridView1);
		}

		public CustomerProductDetailsFRM(Form mdiParent)
		{
			this.InitializeComponent();
			GridEditing.Attach(this.dataGridView1);
			// setActiveCustomerProduct casts MdiParent to frmMain and reads its connection, so a
			// form built with the parameterless constructor needs MdiParent set to such a form
			// before that call, or the null parent throws.
			base.MdiParent = mdiParent;
		}

		private void button1_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		public void setActiveCustomerProduct(int AssignmentID)
		{
			this.textBox1.Text = AssignmentID.ToString();
			// The connection belongs to the main form and is not closed here, so it stays open for
			// later calls and other forms.
			if (((frmMain)base.MdiParent).sqlConnMain.State != ConnectionState.Open)
			{
				((frmMain)base.MdiParent).sqlConnMain.Open();
			}
			// This builds the lookup list for the module combo column, mapping each ID value to
			// the Descr1 text shown in the cell. The IDs are numbers, as the query's are.
			DataView dataView = new DataView();
			dataView.Table = new DataTable("MOdules");
			dataView.Table.Columns.Add("ID", typeof(int));
			dataView.Table.Columns.Add("Descr1");
			ModuleItems modulesList = new ModuleItemDM().LoadModuleItems(((frmMain)base.MdiParent).sqlConnMain, "");
			foreach (ModuleItem current in modulesList)
			{
				DataRow dataRow = dataView.Table.NewRow();
				dataRow["ID"] = current.getID();
				dataRow["Descr1"] = current.getDescription();
				dataView.Table.Rows.Add(dataRow);
			}
			this.dgModuleDescription.DataSource = dataView;
			this.dgModuleDescription.DisplayMember = "Descr1";
			this.dgModuleDescription.ValueMember = "ID";
			// The empty constructor command is replaced at once. The join keeps only module items
			// whose parent module row exists, and each result row carries the item ID (as Descr1),
			// its stored key and the module code.
			using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter("", ((frmMain)base.MdiParent).sqlConnMain))
			{
				sqlDataAdapter.SelectCommand = new SqlCommand(string.Concat(new string[]
				{
					"SELECT uim.ID As Descr1,ucm.ActivationKey,um.LPModuleCode ",
					"FROM usrCustomerProductModules ucm, usrModuleItems uim, usrModules um ",
					"WHERE um.ID = uim.ExID AND ucm.CustomerProductID = @CustomerProductID",
					" AND ucm.ModuleItemID=uim.ID"
				}), ((frmMain)base.MdiParent).sqlConnMain);
				// AddWithValue infers an int parameter from AssignmentID.
				sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@CustomerProductID", AssignmentID);
				DataTable dataTable = new DataTable("Modules");
				sqlDataAdapter.Fill(dataTable);
				// Binding fills the designer columns whose DataPropertyName matches a result
				// column. LPModuleCode has no such column, so the grid appends it, and that
				// appended column is the column 5 read when building the files.
				this.dataGridView1.DataSource = dataTable;
			}
		}

		private void btnGenerateKeys_Click(object sender, EventArgs e)
		{

            // A null encoding makes XmlTextWriter write UTF-8 without an encoding attribute. The
            // path is relative, so the file goes to the current working directory and is
            // overwritten on each click.
            XmlTextWriter xwconfig_generator = new System.Xml.XmlTextWriter("config-autogenerator.xml", null);
            try
            {
                xwconfig_generator.Formatting = Formatting.Indented;
                xwconfig_generator.WriteComment("Custom config to user order");
                xwconfig_generator.WriteStartElement("Connector");
                xwconfig_generator.WriteStartElement("Product");
                xwconfig_generator.WriteStartElement("ProductID");
                xwconfig_generator.WriteString("MAINAC");
                xwconfig_generator.WriteEndElement();
                xwconfig_generator.WriteStartElement("ProductName");
                xwconfig_generator.WriteString("Paymate Acclaim");
                xwconfig_generator.WriteEndElement();
                xwconfig_generator.WriteStartElement("ProjectFilename");
                xwconfig_generator.WriteString("Acclaim.xml");
                xwconfig_generator.WriteEndElement();
                xwconfig_generator.WriteStartElement("LicenceFileID");
                xwconfig_generator.WriteString("no");
                xwconfig_generator.WriteEndElement();
                xwconfig_generator.WriteStartElement("LicenceFile");
                xwconfig_generator.WriteString("no");
                xwconfig_generator.WriteEndElement();
                xwconfig_generator.WriteStartElement("ActivationKey");
                xwconfig_generator.WriteString("yes");
                xwconfig_generator.WriteEndElement();
                xwconfig_generator.WriteStartElement("CopyProtection");
                xwconfig_generator.WriteString("1");
                xwconfig_generator.WriteEndElement();
                xwconfig_generator.WriteStartElement("CreateCopyProtectionKey");
                xwconfig_generator.WriteString("no");
                xwconfig_generator.WriteEndElement();
                xwconfig_generator.WriteStartElement("Modules");
                // Count-1 leaves out the grid's new-row placeholder at the end. Exceptions are
                // swallowed per row, so a row whose check box was never touched has a null Value,
                // its ToString throws, and the row is skipped while the loop continues.
                for (int f = 0; f < dataGridView1.Rows.Count-1; f++)
                {
                    try
                    {
                        if (dataGridView1[0, f].Value.ToString() == "True")
                        {
                            xwconfig_generator.WriteStartElement("Module");
                            xwconfig_generator.WriteStartElement("ModuleNumber");
                            xwconfig_generator.WriteString(dataGridView1[5, f].Value.ToString());
                            xwconfig_generator.WriteEndElement();
                            xwconfig_generator.WriteStartElement("Demoversion");
                            xwconfig_generator.WriteString("no");
                            xwconfig_generator.WriteEndElement();
                            // Closes Module; the two calls before it close its child elements.
                            xwconfig_generator.WriteEndElement();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // These three calls close Modules, Product and Connector in that order; the
                // finally block still closes the writer if writing fails part way.
                xwconfig_generator.WriteEndElement();
                xwconfig_generator.WriteEndElement();
                xwconfig_generator.WriteEndElement();
            }
            finally
            {
                xwconfig_generator.Close();
            }
            // Builds the order file passed to the generator below; its registration values are
            // fixed strings, not taken from the grid.
            XmlTextWriter xworder = new System.Xml.XmlTextWriter("lporder.xml", null);
            try
            {
                xworder.WriteStartDocument();
                xworder.WriteStartElement("LP-Order");
                xworder.WriteStartElement("OrderInformation");
                xworder.WriteString("");
                xworder.WriteEndElement();
                xworder.WriteStartElement("Product");
                xworder.WriteStartElement("ProductID");
                xworder.WriteString("MAINAC");
                xworder.WriteEndElement();
                xworder.WriteStartElement("Quantity");
                xworder.WriteString("1");
                xworder.WriteEndElement();
                xworder.WriteEndElement();
                xworder.WriteStartElement("Registration");
                xworder.WriteStartElement("RegistrationName");
                xworder.WriteString("NAME");
                xworder.WriteEndElement();
                xworder.WriteStartElement("InstallationCode");
                xworder.WriteString("000001");
                xworder.WriteEndElement();
                xworder.WriteStartElement("CopyProtection");
                xworder.WriteString("6");
                xworder.WriteEndElement();
                xworder.WriteEndElement();
                xworder.WriteEndElement();
            }
            finally
            {
                // WriteEndDocument closes any elements still open before the writer is closed.
                xworder.WriteEndDocument();
                xworder.Close();
            }
            Process algProcess = new Process();
            algProcess.StartInfo.FileName = "alg/AutoLicGenerator.exe";
            // All file names here are relative to the working directory, like the XML files
            // written above.
            algProcess.StartInfo.Arguments = " lporder.xml -xml yes -ky keys.xml";
            algProcess.StartInfo.UseShellExecute = true;
            algProcess.StartInfo.CreateNoWindow = true;
            algProcess.StartInfo.RedirectStandardOutput = false;
            algProcess.Start();
            // Waits at most 50000 ms (50 seconds); the result file is read next whether or not the
            // process has exited by then.
            algProcess.WaitForExit(50000);
            // The generator's result file is parsed as XML; a null XmlResolver stops the reader
            // from fetching any external DTD or entity it references.
            XmlTextReader reader = new System.Xml.XmlTextReader("Acclaim_activation_key.txt");
            reader.XmlResolver = null;
            string key = "";
            string id = "";
            while (reader.Read())
            {
                reader.MoveToElement();
                if (reader.Name == "ActKey")
                {
                    // This inner loop reads to the end of this ActKey element. Afterwards key and
                    // id hold the text of its TheKey and ModuleID elements.
                    while (reader.Read() && !(reader.NodeType == XmlNodeType.EndElement && reader.Name == "ActKey"))
                    {
                        // ReadString returns the element's text and leaves the reader on its end
                        // tag, so the loop's next Read moves past it.
                        if (reader.Name == "TheKey")
                        {
                            key = reader.ReadString();
                        }
                        else if (reader.Name == "ModuleID")
                        {
                            id = reader.ReadString();
                        }
                    }
                    // The same Count-1 bound as above applies. Only checked rows whose module code
                    // (column 5) equals id are matched.
                    for (int g = 0; g < dataGridView1.Rows.Count - 1; g++)
                    {
                        try
                        {
                            // The loop does not stop at the first match, so two checked rows with
                            // the same module code both receive this key.
                            if (dataGridView1[0, g].Value.ToString() == "True" && dataGridView1[5, g].Value.ToString() == id)
                            {
                                // Clearing the check box stops the row from being requested again
                                // on the next run. The key goes into the ActivationKey column.
                                dataGridView1[0, g].Value = false;
                                dataGridView1[3, g].Value = key;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Disposes the designer's component container only when called from Dispose(), then lets
		/// Form release its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The AddRange order below fixes the indexes that btnGenerateKeys_Click uses: 0
		/// GenerateKey, 1 KeyValue, 2 dgModuleDescription, 3 dgColumnActivationKey, 4 dgFileID.
		/// Reordering these columns changes what that handler reads and writes.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.button1 = new System.Windows.Forms.Button();
            this.btnGenerateKeys = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.GenerateKey = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.KeyValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgModuleDescription = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgColumnActivationKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgFileID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(103, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(240, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = "txtProductName";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "lblProductName";
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GenerateKey,
            this.KeyValue,
            this.dgModuleDescription,
            this.dgColumnActivationKey,
            this.dgFileID});
            this.dataGridView1.Location = new System.Drawing.Point(12, 68);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(707, 170);
            this.dataGridView1.TabIndex = 3;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(457, 244);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnGenerateKeys
            // 
            this.btnGenerateKeys.Location = new System.Drawing.Point(82, 244);
            this.btnGenerateKeys.Name = "btnGenerateKeys";
            this.btnGenerateKeys.Size = new System.Drawing.Size(107, 23);
            this.btnGenerateKeys.TabIndex = 5;
            this.btnGenerateKeys.Text = "Generate Keys";
            this.btnGenerateKeys.UseVisualStyleBackColor = true;
            this.btnGenerateKeys.Click += new System.EventHandler(this.btnGenerateKeys_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(258, 244);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(85, 23);
            this.button3.TabIndex = 6;
            this.button3.Text = "Add Module";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // GenerateKey
            // 
            this.GenerateKey.HeaderText = "Create Key";
            this.GenerateKey.Name = "GenerateKey";
            this.GenerateKey.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.GenerateKey.Width = 50;
            // 
            // KeyValue
            // 
            this.KeyValue.HeaderText = "Key Value";
            this.KeyValue.Name = "KeyValue";
            this.KeyValue.Width = 90;
            // 
            // dgModuleDescription
            // 
            this.dgModuleDescription.DataPropertyName = "Descr1";
            this.dgModuleDescription.HeaderText = "Descr1";
            this.dgModuleDescription.Name = "dgModuleDescription";
            this.dgModuleDescription.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgModuleDescription.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dgColumnActivationKey
            // 
            this.dgColumnActivationKey.DataPropertyName = "ActivationKey";
            this.dgColumnActivationKey.HeaderText = "ActivationKey";
            this.dgColumnActivationKey.Name = "dgColumnActivationKey";
            this.dgColumnActivationKey.ReadOnly = true;
            this.dgColumnActivationKey.Width = 200;
            // 
            // dgFileID
            // 
            this.dgFileID.DataPropertyName = "FileID";
            this.dgFileID.HeaderText = "FileID";
            this.dgFileID.Name = "dgFileID";
            this.dgFileID.ReadOnly = true;
            // 
            // CustomerProductDetailsFRM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(731, 279);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.btnGenerateKeys);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Name = "CustomerProductDetailsFRM";
            this.Text = "CustomerProductDetailsFRM";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
