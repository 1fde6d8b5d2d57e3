using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace VeldeRex
{
    using System.Data.SqlClient;

    /// <summary>
    /// Class that manages the Import Prospects functionality
    /// </summary>
    public partial class Import_ProspectsFRM : Form
    {
        /// <summary>
        /// Varialbe that holds what tab we are currently on
        /// </summary>
        private int _currentTabIndex;

        /// <summary>
        /// Method for efficiently accessing data
        /// </summary>
        /// <param name="section">
        /// Section of sytem interest
        /// </param>
        /// <param name="key">
        /// Key for the passed section
        /// </param>
        /// <param name="def">
        /// The Default Value
        /// </param>
        /// <param name="buf">
        /// Buiffer
        /// </param>
        /// <param name="size">
        /// Size
        /// </param>
        /// <param name="filePath">
        /// filePath
        /// </param>
        /// <returns>
        /// count
        /// </returns>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder buf, int size, string filePath);

        /// <summary>
        /// Method for efficiently Writing to a system file
        /// </summary>
        /// <param name="section">
        /// Section of sytem interest
        /// </param>
        /// <param name="key">
        /// Key for the passed section
        /// </param>
        /// <param name="val">
        /// Value
        /// </param>
        /// <param name="filePath">
        /// filePath
        /// </param>
        /// <returns>
        /// count
        /// </returns>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// Initializes a new instance of the <see cref="Import_ProspectsFRM"/> class. 
        /// Default constructor
        /// </summary>
        public Import_ProspectsFRM()
        {
            this.InitializeComponent();
            this._currentTabIndex = 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Import_ProspectsFRM"/> class. 
        /// Constructor with the passed mdi parent
        /// </summary>
        /// <param name="mdiParent">
        /// The Mdi parent
        /// </param>
        public Import_ProspectsFRM(Form mdiParent)
        {
            this.InitializeComponent();
            this.MdiParent = mdiParent;
            this._currentTabIndex = 0;
        }

        /// <summary>
        /// Handles the Cancel Button Click event
        /// </summary>
        /// <param name="sender">
        /// Passed Sender
        /// </param>
        /// <param name="e">
        /// Passed EventArgs
        /// </param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Handles the radDatabase checked change event
        /// </summary>
        /// <param name="sender">
        /// Passed Sender
        /// </param>
        /// <param name="e">
        /// Passed EventArgs
        /// </param>
        private void radDatabase_CheckedChanged(object sender, EventArgs e)
        {
            // Only the panel for the chosen source can be edited; the other one is disabled.
            if (this.radDatabase.Checked)
            {
                this.pnlDatabase.Enabled = true;
                this.pnlFile.Enabled = false;
            }
            else
            {
                this.pnlDatabase.Enabled = false;
                this.pnlFile.Enabled = true;
            }
        }

        /// <summary>
        /// Handles the Import Prospects form load event
        /// </summary>
        /// <param name="sender">
        /// Passed Sender
        /// </param>
        /// <param name="e">
        /// Passed EventArgs
        /// </param>
        private void Import_ProspectsFRM_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the Next button Click event
        /// </summary>
        /// <param name="sender">
        /// Passed Sender
        /// </param>
        /// <param name="e">
        /// Passed EventArgs
        /// </param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            switch (this._currentTabIndex)
            {
                case 0:
                    // The file is read only when the file option is chosen.
                    if (this.radFile.Checked)
                    {
                        this.ReadFile();   
                    }

                    this.btnPrevious.Enabled = true;
                    this.tabControl.SelectedIndex = this._currentTabIndex + 1;
                    break;
                case 1:
                    this.MapFromDataGrid();
                    this.btnPrevious.Enabled = true;
                    this.tabControl.SelectedIndex = this._currentTabIndex + 1;
                    break;
                case 2:
                    // The layout is saved before the import, from the mapping as it stands on this
                    // tab.
                    if (this.chkAddFieldMapSaving.Checked)
                    {
                        this.AddFieldMapSaving();
                    }

                    this.ImportToTempTable();                    
                    this.CheckForPossibleDuplicates();
                    this.btnPrevious.Enabled = true;
                    this.tabControl.SelectedIndex = this._currentTabIndex + 1;
                    break;
                // There is no case 3 because the transferring tab (index 3) is stepped over by the
                // Next press from field mapping; ImportToTempTable advances the index once more.
                case 4:
                    this.btnPrevious.Enabled = true;
                    this.tabControl.SelectedIndex = this._currentTabIndex + 1;
                    break;
                case 5:
                    // This is the last step, so Next is disabled here.
                    this.btnNext.Enabled = false;
                    this.btnPrevious.Enabled = true;
                    this.tabControl.SelectedIndex = this._currentTabIndex + 1;
                    break;
                default:
                    this.btnPrevious.Enabled = true;
                    this.tabControl.SelectedIndex = this._currentTabIndex + 1;
                    break;
            }

            this._currentTabIndex++;
        }

        /// <summary>
        /// Handles the Previous button Click event
        /// </summary>
        /// <param name="sender">
        /// Passed Sender
        /// </param>
        /// <param name="e">
        /// Passed EventArgs
        /// </param>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            switch (this._currentTabIndex)
            {
                // Returning to the first tab also disables Previous.
                case 1:
                    this.btnNext.Enabled = true;
                    this.btnPrevious.Enabled = false;
                    this.tabControl.SelectedIndex = this._currentTabIndex - 1;
                    break;
                case 2:
                    this.btnNext.Enabled = true;
                    this.tabControl.SelectedIndex = this._currentTabIndex - 1;
                    break;
                // Goes back two tabs so the transferring tab (index 3) is skipped on the way back
                // as well, which matches how Next stepped over it.
                case 4:
                    this.btnNext.Enabled = true;
                    this.tabControl.SelectedIndex = this._currentTabIndex - 2;
                    this._currentTabIndex--;
                    break;
                case 5:
                    this.btnNext.Enabled = true;
                    this.tabControl.SelectedIndex = this._currentTabIndex - 1;
                    break;
                case 6:
                    this.btnNext.Enabled = true;
                    this.tabControl.SelectedIndex = this._currentTabIndex - 1;
                    break;
                default:
                    this.btnNext.Enabled = true;
                    this.tabControl.SelectedIndex = this._currentTabIndex - 1;
                    break;
            }

            this._currentTabIndex--;
        }

        /// <summary>
        /// Handles the btnOpenFile Click event
        /// </summary>
        /// <param name="sender">
        /// Passed Sender
        /// </param>
        /// <param name="e">
        /// Passed EventArgs
        /// </param>
        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            var open = new OpenFileDialog();
            if (open.ShowDialog() == DialogResult.OK)
            {
                this.txtFileName.Text = open.FileName;
            }
        }

        /// <summary>
        /// Populates the grid wigh the data from the read file
        /// </summary>
        private void ReadFile()
        {
            // The file is opened from whatever path is in the text box, whether it was typed or
            // picked.
            var file = new FileStream(this.txtFileName.Text, FileMode.Open);
            StreamReader sr;
            sr = new StreamReader(file);

            try
            {
                var line = string.Empty;
                var firstRow = true;
                var dv = new DataView();

                dv.Table = new DataTable("Preview");
                while (!sr.EndOfStream)
                {
                    line = sr.ReadLine();
                    var tokens = DocumentLine(line);

                    // The number of tokens in the first line fixes the number of columns. A later
                    // row with more tokens throws, and the catch shows the error and closes the
                    // file without setting the preview.
                    if (firstRow)
                    {
                        for (int i = 0; i < tokens.Count; i++)
                        {
                            dv.Table.Columns.Add();
                        }

                        firstRow = false;
                    }

                    var nRow = dv.Table.NewRow();
                    nRow.ItemArray = tokens.ToArray();
                    dv.Table.Rows.Add(nRow);
                }

                // The preview is filled by the caller only when "Import Data from File" is chosen.
                this.dgPreview.DataSource = dv;
                sr.Close();
                file.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                sr.Close();
                file.Close();
            }
        }

        /// <summary>
        /// Returns a list of strings split from the passed comma delimatted row
        /// </summary>
        /// <param name="row">
        /// The Passed row
        /// </param>
        /// <returns>
        /// List<string> containing the seperated items
        /// </returns>
        private List<string> DocumentLine(string row)
        {
            var tokens = new List<string>();
            var token = row;
            var searchLoc = 0;
            // Tokens are added while a comma is still left in the rest of the row; what follows
            // the last comma is the last token.
            while (row.IndexOf(",") != -1)
            {
                // A quoted field is taken only when the quote comes before the next comma. The
                // token is the text between the opening quote, assumed to be the first character,
                // and the next quote. Adding 2 skips the closing quote, so the substring below
                // also drops the comma after it. For example, "\"A, B\",x,y" gives the token "A,
                // B" and leaves "x,y".
                if (row.IndexOf("\"") < row.IndexOf(",") && row.IndexOf("\"") != -1)
                {
                    searchLoc = row.Substring(1).IndexOf("\"");
                    token = row.Substring(1, searchLoc);
                    searchLoc += 2;
                }
                else
                {
                    searchLoc = row.IndexOf(",");
                    token = row.Substring(0, searchLoc);
                }

                tokens.Add(token);
                // A quoted field that closes the row is its last token.
                if (searchLoc >= row.Length) return tokens;
                row = row.Substring(searchLoc + 1);
            }

            tokens.Add(row);
            return tokens;
        }

        /// <summary>
        /// Populates the dg for field mapping
        /// </summary>
        private void MapFromDataGrid()
        {
            // Builds the mapping grid only once; going back and forward again keeps the choices
            // already made.
            if (dgFieldMapping.ColumnCount < 2)
            {
                var dv = new DataView();
                dv.Table = new DataTable("Mapping");
                dv.Table.Columns.Add("Original Field");
                var newCol = new DataGridViewComboBoxColumn();
                // The combo choices are the column names of Import_Prospects_Temp. The field names
                // used in ImportToTempTable have to match these names.
                newCol.DataSource = this.LoadTempFieldsForMapping();
                newCol.DisplayMember = "name";
                newCol.Name = "Mapped Fields";
                for (int i = 0; i < this.dgPreview.Columns.Count; i++)
                {
                    var newRow = dv.Table.NewRow();
                    newRow["Original Field"] = this.dgPreview.Columns[i].HeaderText;
                    dv.Table.Rows.Add(newRow);
                }

                this.dgFieldMapping.DataSource = dv;
                this.dgFieldMapping.Columns["Original Field"].SortMode = DataGridViewColumnSortMode.NotSortable;
                // The combo column is added after binding, so it ends up as the second column
                // (index 1), which InitializeMappings resizes.
                this.dgFieldMapping.Columns.Add(newCol);
            }
        }

        /// <summary>
        /// Method that chacks if their are any saved field mappings 
        /// that happen with the specific file name
        /// </summary>
        private void InitializeMappings()
        {
            var filePath = this.txtFileName.Text;
            var fillFieldSection = "Import layout";

            var iniFileName = @".\Imports.ini";

            StringBuilder sb = new StringBuilder(255);

            // Get the File name from the INI File also to check for duplicate sections
            var ret = GetPrivateProfileString(fillFieldSection, "File name", string.Empty, sb, 255, iniFileName);

            // Only one layout is kept, in the single "Import layout" section. It is applied only
            // when the saved file name matches the current file name without its folder. Windows
            // compares profile key names without regard to case, so "File name" here finds the
            // "File Name" key written by AddFieldMapSaving.
            if (ret > 0 && sb.ToString().Equals(filePath.Substring(filePath.LastIndexOf('\\') + 1)))
            {
                StringBuilder sourceArray = new StringBuilder(1024);
                StringBuilder targetArray = new StringBuilder(1024);
                // Source_Array and Target_Array are parallel lists, so entry i of one pairs with
                // entry i of the other. Values longer than the 1024-character buffer are cut short
                // when read.
                GetPrivateProfileString(fillFieldSection, "Source_Array", string.Empty, sourceArray, 1024, iniFileName);
                GetPrivateProfileString(fillFieldSection, "Target_Array", string.Empty, targetArray, 1024, iniFileName);

                // Splitting "{a;b}" gives empty entries before and after the names. Those are
                // skipped by the blank check below, and they fall at the same positions in both
                // arrays, so the pairs stay aligned. A field name that contains ';', '{' or '}'
                // would split into extra entries.
                var sourceFields = sourceArray.ToString().Split(new char[] { '{', ';', '}' });
                var targetFields = targetArray.ToString().Split(new char[] { '{', ';', '}' });

                for (int i = 0; i < sourceFields.Length; i++)
                {
                    if (sourceFields[i].Trim() != string.Empty)
                    {
                        for (int j = 0; j < dgFieldMapping.RowCount; j++)
                        {
                            if (sourceFields[i].Equals(this.dgFieldMapping.Rows[j].Cells["Original Field"].Value.ToString()))
                            {
                                var row = this.dgFieldMapping.Rows[j];
                                    row.Cells["Mapped Fields"].Value = targetFields[i];
                                    row.DataGridView.AutoResizeColumn(1, DataGridViewAutoSizeColumnMode.DisplayedCells);    
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the columns from the temporary table to allow fields to 
        /// be mapped
        /// </summary>
        /// <returns>
        /// Dataview containing the name of the columns
        /// </returns>
        private DataView LoadTempFieldsForMapping()
        {
            var dv = new DataView();
            var conn = new SqlConnection(Globals.CRM_connectionString);
            conn.Open();
            // Reads the temporary table's column names from the system catalog, so the mapping
            // choices follow that table's definition.
            var cmd = new SqlCommand("select name from syscolumns where id=(select top 1 id from sysobjects where name='Import_Prospects_Temp')", conn);
            var reader = cmd.ExecuteReader();

            dv.Table = new DataTable("Mapping");
            dv.Table.Columns.Add("name");
            while (reader.Read())
            {
                DataRow newRow = dv.Table.NewRow();
                newRow["name"] = reader.GetString(0);
                dv.Table.Rows.Add(newRow);
            }

            reader.Close();
            conn.Close();
            return dv;
        }

        /// <summary>
        /// Handles the Import First as Header Check Change event
        /// </summary>
        /// <param name="sender">
        /// Passed sender
        /// </param>
        /// <param name="e">
        /// Passed Event Arguments
        /// </param>
        private void chkFirstAsHeader_CheckedChanged(object sender, EventArgs e)
        {
            if (chkFirstAsHeader.Checked)
            {
                // Promotes the first data row to column headers and takes it out of the preview,
                // so it is not imported as a prospect.
                for (int i = 0; i < dgPreview.Columns.Count; i++)
                {
                    dgPreview.Columns[i].HeaderText = dgPreview[i, 0].Value.ToString();
                }

                ((DataView)dgPreview.DataSource).Delete(0);
            }
            else
            {
                var dv = (DataView)dgPreview.DataSource;
                // Unticking puts the header texts back as a first data row and restores the
                // "Column n" headers.
                dv.Table.Rows.InsertAt(dv.Table.NewRow(), 0);

                for (int i = 0; i < dgPreview.Columns.Count; i++)
                {
                    dgPreview[i, 0].Value = dgPreview.Columns[i].HeaderText;
                    dgPreview.Columns[i].HeaderText = "Column " + (i + 1).ToString();
                }
            }

            // The original field names have just changed, so the mapping grid is rebuilt and the
            // saved layout is applied again.
            if (this.dgFieldMapping.Columns.Count > 0)
            {
                this.dgFieldMapping.Columns.Clear();
                this.MapFromDataGrid();
                this.InitializeMappings();                
            }
        }

        /// <summary>
        /// Method that Imports the Data to the Temporary table that will
        /// get worked on
        /// </summary>
        private void ImportToTempTable()
        {
            var conn = new SqlConnection(Globals.CRM_connectionString);
            conn.Open();
            try
            {
                using (var cmd = new SqlCommand(string.Empty, conn))
                {
                    // Empties the temporary table first, so it only ever holds the current import.
                    cmd.CommandText = "DELETE Import_Prospects_Temp";
                    cmd.ExecuteNonQuery();
                    // This method moves the wizard onto the transferring tab itself. The caller in
                    // btnNext_Click then adds one to the index and selects the next tab again, so
                    // one press of Next from field mapping lands on the possible duplicates tab
                    // (index 4).
                    this._currentTabIndex++;
                    this.tabControl.SelectedIndex = this._currentTabIndex;
                    this.progBarTransfer.Value = 0;
                    this.progBarTransfer.Maximum = this.dgPreview.Rows.Count;

                    for (int i = 0; i < dgPreview.Rows.Count; i++)
                    {
                        cmd.Parameters.Clear();
                        // The values are positional, so their order has to match the column order
                        // of Import_Prospects_Temp. The twenty software flags sit between LName
                        // and Sales_Stage. Each flag is put into the text as a literal 0 or 1.
                        cmd.CommandText = "INSERT INTO Import_Prospects_Temp VALUES (@ProspectID, @Name, @Contact, @ContactTitle, @Salutation, "
                                                       + "@Tel1, @TelExt1, @Fax, @Email, @Note, @Addr1, @Addr2, @City, @Area, @Zip, @Cntry, "
                                                       + "@UserType, @FName, @LName ," 
                                                       + this.GetMappedBitValue("ACCPAC_Adv", i) + ","
                                                       + this.GetMappedBitValue("ACCPAC_Pro", i) + ","
                                                       + this.GetMappedBitValue("Business_Vision", i) + ","
                                                       + this.GetMappedBitValue("Mas_90", i) + ","
                                                       + this.GetMappedBitValue("Adagio", i) + ","
                                                       + this.GetMappedBitValue("Bluelink", i) + ","
                                                       + this.GetMappedBitValue("Great_Plains", i) + ","
                                                       + this.GetMappedBitValue("SAP", i) + ","
                                                       + this.GetMappedBitValue("Quickbooks", i) + ","
                                                       + this.GetMappedBitValue("Simply", i) + ","
                                                       + this.GetMappedBitValue("Tenrox", i) + ","
                                                       + this.GetMappedBitValue("MYOB", i) + ","
                                                       + this.GetMappedBitValue("Navision", i) + ","
                                                       + this.GetMappedBitValue("JD_Edwards", i) + ","
                                                       + this.GetMappedBitValue("ACCPAC_Plus", i) + ","
                                                       + this.GetMappedBitValue("Small_Business_Financials", i) + ","
                                                       + this.GetMappedBitValue("Agresso", i) + ","
                                                       + this.GetMappedBitValue("Accountmate", i) + ","
                                                       + this.GetMappedBitValue("Yardi", i) + ","
                                                       + this.GetMappedBitValue("Syspro", i)
                                                       + ",@Sales_Stage,@Interest,@Source)";
                        // With "Assign IDs" ticked, every row gets the next ID read from TableIDs;
                        // the UPDATE below moves that counter on before the next row is read.
                        cmd.Parameters.AddWithValue("@ProspectID", (!this.chkAssignIDs.Checked ? this.GetMappedFieldValue("ProspectID", i) : this.CreateProspectID()) ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Name", this.FormatForSQL(this.GetMappedFieldValue("Name", i)));
                        cmd.Parameters.AddWithValue("@Contact", this.FormatForSQL(this.GetMappedFieldValue("Contact", i)));
                        cmd.Parameters.AddWithValue("@ContactTitle", this.FormatForSQL(this.GetMappedFieldValue("ContactTitle", i)));
                        cmd.Parameters.AddWithValue("@Salutation", this.FormatForSQL(this.GetMappedFieldValue("Salutation", i)));
                        cmd.Parameters.AddWithValue("@Tel1", this.GetMappedFieldValue("Tel1", i) ?? string.Empty);
                        cmd.Parameters.AddWithValue("@TelExt1", this.GetMappedFieldValue("TelExt1", i) ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Fax", this.GetMappedFieldValue("Fax", i) ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Email", this.GetMappedFieldValue("Email", i) ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Note", this.FormatForSQL(this.GetMappedFieldValue("Note", i)));
                        cmd.Parameters.AddWithValue("@Addr1", this.FormatForSQL(this.GetMappedFieldValue("Addr1", i)));
                        cmd.Parameters.AddWithValue("@Addr2", this.FormatForSQL(this.GetMappedFieldValue("Addr2", i)));
                        cmd.Parameters.AddWithValue("@City", this.GetMappedFieldValue("City", i) ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Area", this.GetMappedFieldValue("Area", i) ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Zip", this.GetMappedFieldValue("Zip", i) ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Cntry", this.GetMappedFieldValue("Cntry", i) ?? string.Empty);
                        cmd.Parameters.AddWithValue("@UserType", this.GetMappedFieldValue("UserType", i) ?? string.Empty);
                        cmd.Parameters.AddWithValue("@FName", this.FormatForSQL(this.GetMappedFieldValue("FName", i)));
                        cmd.Parameters.AddWithValue("@LName", this.FormatForSQL(this.GetMappedFieldValue("LName", i)));
                        cmd.Parameters.AddWithValue("@Sales_Stage", this.GetMappedFieldValue("Sales_Stage", i) ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Interest", this.GetMappedFieldValue("Interest", i) ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Source", this.GetMappedFieldValue("Source", i) ?? string.Empty);
                        cmd.ExecuteNonQuery();

                        // Moves the Prospect counter forward by one for every imported row,
                        // whether or not IDs were assigned. For example, with CurrentID 41 and
                        // Digits 5, CreateProspectID gives "00042", which stores 42.
                        cmd.CommandText = "UPDATE TableIDs "
                            + " SET CurrentID = " + int.Parse(this.CreateProspectID())
                            + " WHERE TableName='Prospect'";
                        cmd.ExecuteNonQuery();
                        this.progBarTransfer.Value += 1;
                        this.lblStatus.Text = "Transferring Prospect " + (i + 1).ToString() + " of " + dgPreview.Rows.Count;
                    }
                }
            }
            finally
            {
                conn.Close();
            }            
        }

        /// <summary>
        /// Method that prepares the text for Sql Insertion
        /// </summary>
        /// <param name="text">
        /// The passed string to be formatted
        /// </param>
        /// <returns>
        /// The passed string, or an empty one when there is none
        /// </returns>
        private string FormatForSQL(string text)
        {
            return text != null ? text : string.Empty;
        }

        /// <summary>
        /// Method to Generate the ProspectID from the TableIds Table
        /// </summary>
        /// <returns>
        /// Newly Generated ProspectID
        /// </returns>
        private string CreateProspectID()
        {
            var prospectID = string.Empty;
            var conn = new SqlConnection(Globals.CRM_connectionString);
            conn.Open();
            var cmd = new SqlCommand(string.Empty, conn);
            cmd.CommandText = "SELECT CurrentID,Digits As InID" +
                              " FROM TableIDs" +
                              " WHERE TableName='Prospect'";
            var reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                // The next ID is CurrentID + 1, left-padded with zeros to the length in Digits.
                // For example, CurrentID 41 with Digits 5 gives "00042"; a longer number is kept
                // whole. When TableIDs has no 'Prospect' row, the result is an empty string.
                prospectID = (reader.GetInt32(0) + 1).ToString();
                while (prospectID.Length < reader.GetInt16(1))
                {
                    prospectID = "0" + prospectID;
                }
            }

            reader.Close();
            conn.Close();
            return prospectID;
        }

        /// <summary>
        /// Method to format a mapped value returning an integer
        /// </summary>
        /// <param name="field">
        /// The Mapped Temprary Field 
        /// </param>
        /// <param name="rowIndex">
        /// The Row Index
        /// </param>
        /// <returns>
        /// Mapped Value as an Int
        /// </returns>
        private int GetMappedBitValue(string field, int rowIndex)
        {
            try
            {
                // An unmapped field gives column -1 and the indexer throws. The catch turns that,
                // and any other failure, into 0.
                var str = this.dgPreview[this.GetMappedField(field), rowIndex].Value.ToString();
                // Only the exact text "1" counts as set; anything else, including "true" or "yes",
                // becomes 0.
                return str != null ? (str == "1" ? 1 : 0) : 0;
            }
            catch (Exception)
            {
                return 0;
            }            
        }

        /// <summary>
        /// Method to format a mapped value returning the string value
        /// </summary>
        /// <param name="field">
        /// The Mapped Temprary Field
        /// </param>
        /// <param name="rowIndex">
        /// The Row Index
        /// </param>
        /// <returns>
        /// Mapped Value as a String
        /// </returns>
        private string GetMappedFieldValue(string field, int rowIndex)
        {
            try
            {
                // Returns null when the field is unmapped or the cell has no value; callers
                // replace null with an empty string.
                return this.dgPreview[this.GetMappedField(field), rowIndex].Value.ToString();
            }
            catch (Exception)
            {
                return null;
            }            
        }

        /// <summary>
        /// Method to find the mapped field
        /// </summary>
        /// <param name="field">
        /// The Mapped Temprary Field
        /// </param>
        /// <returns>
        /// The Column order it was mapped to
        /// </returns>
        private int GetMappedField(string field)
        {
            for (int i = 0; i < this.dgFieldMapping.Rows.Count; i++)
            {
                // The index of the mapping row is also the index of the preview column, because
                // MapFromDataGrid adds one mapping row per preview column, in the same order. If a
                // field is mapped to more than one row, the first match wins. -1 means unmapped.
                if (this.dgFieldMapping["Mapped Fields", i].Value != null 
                    && this.dgFieldMapping["Mapped Fields", i].Value.ToString().Equals(field))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Method to write the field mappings so they can be reused 
        /// </summary>
        private void AddFieldMapSaving()
        {
            var sourceArray = "{";
            var targetArray = "{";

            // Only rows that have a mapped field are written, so a saved layout never contains
            // blank pairs.
            for (int i = 0; i < this.dgFieldMapping.RowCount; i++)
            {
                var mappedField = this.dgFieldMapping.Rows[i].Cells["Mapped Fields"].Value;

                if (mappedField != null)
                {
                    sourceArray = sourceArray + this.dgFieldMapping.Rows[i].Cells["Original Field"].Value.ToString() + ";";
                    targetArray = targetArray + mappedField.ToString() + ";";
                }
            }

            // When no row is mapped, sourceArray is still just "{" and nothing is written, so the
            // last saved layout is kept.
            if (sourceArray.Length > 1)
            {
                var fillFieldSection = "Import layout";                

                var iniFileName = @".\Imports.ini";

                var charsToTrim = new char[] { ';' };

                sourceArray = sourceArray.TrimEnd(charsToTrim);
                sourceArray = sourceArray + "}";

                targetArray = targetArray.TrimEnd(charsToTrim);
                targetArray = targetArray + "}";

                // Stores the file name without its folder, which is the form InitializeMappings
                // compares against.
                WritePrivateProfileString(fillFieldSection, "File Name", this.txtFileName.Text.Substring(this.txtFileName.Text.LastIndexOf('\\') + 1), iniFileName);                
                WritePrivateProfileString(fillFieldSection, "Source_Array", sourceArray, iniFileName);
                WritePrivateProfileString(fillFieldSection, "Target_Array", targetArray, iniFileName);
            }
        }

        /// <summary>
        /// Method that cheks if we have any records that are possibly dupliate
        /// </summary>
        private void CheckForPossibleDuplicates()
        {
            var conn = new SqlConnection(Globals.CRM_connectionString);
            conn.Open();
            var cmd = new SqlCommand(string.Empty, conn);
            // In SQL Server, SUBSTRING starting at 0 returns only the first 9 characters, so the
            // first 9 characters of the imported phone number and name are compared.
            cmd.CommandText = "SELECT ipt.* "
                                + "FROM Import_Prospects_Temp ipt, Prospect p "
                                + "WHERE SUBSTRING(ipt.Tel1,0,10) = p.Tel1 "
                                + "or SUBSTRING(ipt.Name,0,10) LIKE p.Name";
            var reader = cmd.ExecuteReader();
            var duplicates = new DataTable("PossibleDuplicates");
            duplicates.Load(reader);
            this.dataGridView1.DataSource = duplicates;

            reader.Close();
            conn.Close();
        }
        
        /// <summary>
        /// Method to transfer the date from the temporary tables to the 
        /// production tables
        /// </summary>
        /// <param name="sender">
        /// The Passed Sender
        /// </param>
        /// <param name="e">
        /// The Passed EventArgs
        /// </param>
        private void btnImport_Click(object sender, EventArgs e)
        {
            var conn = new SqlConnection(Globals.CRM_connectionString);
            conn.Open();
            var cmd = new SqlCommand(string.Empty, conn);
            // Each user type is inserted with its own usrUserTypeID: EU is 1, Reseller is 2 and
            // Accountant is 3. Rows with any other UserType value are not copied into Prospect.
            // Contact is built from FName and LName.
            cmd.CommandText = "INSERT INTO Prospect (ProspectID, Name, Contact, ContactTitle,"
                                    + "Salutation, Tel1,TelExt1,Fax,Email,Note,Addr1,Addr2,City,"
                                    + "Area,Zip,Cntry,usrCheckedOutBy,usrUserTypeID,CustInactive,Interest,Source,Sales_Stage)"
                                    + "SELECT ProspectID,Name,FName + ' ' + LName,ContactTitle,"
                                    + "Salutation,CAST(Tel1 As char(10)),TelExt1,CAST(Fax As char(10)),Email,Note,Addr1,Addr2,City,"
                                    + "Area,Zip,Cntry,-1,1,0,Interest,Source,CAST(Sales_Stage As varchar)As Sales_Stage FROM Import_Prospects_temp WHERE UserType='EU'";
            cmd.ExecuteNonQuery();

            cmd.CommandText = "INSERT INTO Prospect (ProspectID, Name, Contact, ContactTitle,"
                                    + "Salutation, Tel1,TelExt1,Fax,Email,Note,Addr1,Addr2,City,"
                                    + "Area,Zip,Cntry,usrCheckedOutBy,usrUserTypeID,CustInactive,Interest,Source,Sales_Stage)"
                                    + "SELECT ProspectID,Name,FName + ' ' + LName,ContactTitle,"
                                    + "Salutation,CAST(Tel1 As char(10)),TelExt1,CAST(Fax As char(10)),Email,Note,Addr1,Addr2,City,"
                                    + "Area,Zip,Cntry,-1,2,0,Interest,Source,CAST(Sales_Stage As varchar)As Sales_Stage FROM Import_Prospects_temp WHERE UserType='Reseller'";
            cmd.ExecuteNonQuery();

            cmd.CommandText = "INSERT INTO Prospect (ProspectID, Name, Contact, ContactTitle,"
                                    + "Salutation, Tel1,TelExt1,Fax,Email,Note,Addr1,Addr2,City,"
                                    + "Area,Zip,Cntry,usrCheckedOutBy,usrUserTypeID,CustInactive,Interest,Source,Sales_Stage)"
                                    + "SELECT ProspectID,Name,FName + ' ' + LName,ContactTitle,"
                                    + "Salutation,CAST(Tel1 As char(10)),TelExt1,CAST(Fax As char(10)),Email,Note,Addr1,Addr2,City,"
                                    + "Area,Zip,Cntry,-1,3,0,Interest,Source,CAST(Sales_Stage As varchar)As Sales_Stage FROM Import_Prospects_temp WHERE UserType='Accountant'";
            cmd.ExecuteNonQuery();

            // Software flags are read back by joining on ProspectID, so the rows just inserted
            // must carry the same ProspectID values as the temporary table.
            cmd.CommandText = "SELECT p.InProspectID,pt.ACCPAC_Adv,pt.ACCPAC_Pro,pt.Business_Vision,pt.Mas_90,pt.Adagio,pt.Bluelink,pt.Great_Plains,pt.SAP,pt.Quickbooks,"
                                + "pt.Simply,pt.Tenrox,pt.MYOB,pt.Navision,pt.JD_Edwards,pt.ACCPAC_Plus,pt.Small_Business_Financials,pt.Agresso,pt.Accountmate,pt.Yardi,pt.Syspro"
                                + " FROM Prospect p, Import_Prospects_temp pt where p.ProspectID = pt.ProspectID";
            var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                // Reader columns 1 to 20 follow the flag order in the SELECT above, and the switch
                // maps each one to its own software ID, which is not in the same order. For
                // example, column 2 (ACCPAC_Pro) becomes software 3. A new flag must be added to
                // the SELECT, the loop bound and the switch together.
                for (int i = 1; i <= 20; i++)
                {
                    if (reader.GetBoolean(i))
                    {
                        switch (i)
                        {
                            case 1:
                                // AddSoftwareLinks opens its own connection, because this
                                // connection is still busy with the open reader.
                                this.AddSoftwareLinks(1, reader.GetInt32(0));
                                break;
                            case 2:
                                this.AddSoftwareLinks(3, reader.GetInt32(0));
                                break;
                            case 3:
                                this.AddSoftwareLinks(6, reader.GetInt32(0));
                                break;
                            case 4:
                                this.AddSoftwareLinks(9, reader.GetInt32(0));
                                break;
                            case 5:
                                this.AddSoftwareLinks(4, reader.GetInt32(0));
                                break;
                            case 6:
                                this.AddSoftwareLinks(5, reader.GetInt32(0));
                                break;
                            case 7:
                                this.AddSoftwareLinks(7, reader.GetInt32(0));
                                break;
                            case 8:
                                this.AddSoftwareLinks(13, reader.GetInt32(0));
                                break;
                            case 9:
                                this.AddSoftwareLinks(12, reader.GetInt32(0));
                                break;
                            case 10:
                                this.AddSoftwareLinks(14, reader.GetInt32(0));
                                break;
                            case 11:
                                this.AddSoftwareLinks(15, reader.GetInt32(0));
                                break;
                            case 12:
                                this.AddSoftwareLinks(10, reader.GetInt32(0));
                                break;
                            case 13:
                                this.AddSoftwareLinks(11, reader.GetInt32(0));
                                break;
                            case 14:
                                this.AddSoftwareLinks(8, reader.GetInt32(0));
                                break;
                            case 15:
                                this.AddSoftwareLinks(2, reader.GetInt32(0));
                                break;
                            case 16:
                                this.AddSoftwareLinks(16, reader.GetInt32(0));
                                break;
                            case 17:
                                this.AddSoftwareLinks(17, reader.GetInt32(0));
                                break;
                            case 18:
                                this.AddSoftwareLinks(18, reader.GetInt32(0));
                                break;
                            case 19:
                                this.AddSoftwareLinks(19, reader.GetInt32(0));
                                break;
                            case 20:
                                this.AddSoftwareLinks(20, reader.GetInt32(0));
                                break;
                        }
                    }
                }
            }

            reader.Close();
            conn.Close();

            MessageBox.Show("Import Complete ! SWEET!" + Environment.NewLine + " I think i will have a coffee !");
        }

        /// <summary>
        /// Method that adds the software interest links
        /// </summary>
        /// <param name="softwareID">
        /// The Software ID
        /// </param>
        /// <param name="prospectID">
        /// The Prospect ID
        /// </param>
        private void AddSoftwareLinks(int softwareID, int prospectID)
        {
            var conn = new SqlConnection(Globals.CRM_connectionString);
            conn.Open();
            var cmd = new SqlCommand(string.Empty, conn);
            cmd.CommandText = "INSERT INTO Prospect_Accounting_Details VALUES (" + softwareID + " , "  + prospectID + ")";
            cmd.ExecuteNonQuery();
            conn.Close();
        }

        /// <summary>
        /// Runs the saved-layout lookup only once the mapping grid has both its "Original Field"
        /// column and the "Mapped Fields" combo column, because InitializeMappings writes into
        /// "Mapped Fields".
        /// </summary>
        private void dgFieldMapping_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.dgFieldMapping.ColumnCount == 2)
            {
                this.InitializeMappings();
            }
        }
    }
}
