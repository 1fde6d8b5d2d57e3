/*
 * Runs the prospect import wizard end to end on CSV files written to the temp folder. OpenWizard
 * opens the wizard from the menu and points it at a file; each test then steps through the tabs
 * with btnNext_Click, checking the preview and setting the field map and options. Afterwards the
 * tests read Import_Prospects_Temp, Prospect, Prospect_Accounting_Details and the shared TableIDs
 * counter back to check what was transferred. The second test moves that counter and restores it
 * in a finally block.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace VeldeRex.Tests
{
    public class ImportTests
    {
        /// <summary>
        /// Target field for each CSV column, in column order; the first test sets these and expects
        /// a reopened wizard to show them unchanged.
        /// </summary>
        private static readonly string[] Mapping = { "Name", "Tel1", "UserType", "FName", "LName", "ACCPAC_Adv", "Quickbooks" };

        private static Import_ProspectsFRM OpenWizard(frmMain main, string file)
        {
            Ui.Menu(main, "menuItem8");
            Import_ProspectsFRM wizard = Ui.Child<Import_ProspectsFRM>(main);
            Ui.Get<RadioButton>(wizard, "radFile").Checked = true;
            Ui.Get<TextBox>(wizard, "txtFileName").Text = file;
            return wizard;
        }

        /// <summary>
        /// Convert.ToString turns empty cells into empty strings, so unmapped rows compare as "".
        /// </summary>
        private static string[] Mapped(DataGridView mapping)
        {
            return Enumerable.Range(0, mapping.RowCount).Select(i => Convert.ToString(mapping["Mapped Fields", i].Value)).ToArray();
        }

        [Fact]
        public void TheWizardPreviewsMapsSavesTheMapAssignsIDsTransfersListsDuplicatesAndCompletes()
        {
            string u = Data.Letters();
            // The two seeded prospects nearly match file rows. One has the first row's phone
            // without its final 9; the other has the first nine characters of the second row's
            // name. Both rows, and not the third, are expected in the duplicates list.
            string phone = "555" + new Random().Next(100000, 999999);
            Data.Insert(Data.Crm, "Prospect", "Name", "Tel1", "Tel1", phone);
            Data.Insert(Data.Crm, "Prospect", "Name", ("Zeta" + u).Substring(0, 9), "Tel1", "none");
            string file = Path.Combine(Path.GetTempPath(), "prospects" + u + ".csv");
            File.WriteAllLines(file, new[]
            {
                "Name,Tel1,UserType,FName,LName,ACCPAC_Adv,Quickbooks",
                "\"Dup" + u + ", Inc\"," + phone + "9,EU,Ann,Lee,1,0",
                "Zeta" + u + ",4160000000,Reseller,Bob,Ray,0,1",
                "Acct" + u + ",9050000000,Accountant,Cy,Doe,0,0"
            });
            // The Prospect counter before the import; assigned IDs are expected to continue from
            // it.
            int counter = Convert.ToInt32(Data.Scalar(Data.Crm, "SELECT CurrentID FROM TableIDs WHERE TableName = 'Prospect'"));
            Ui.Run(() =>
            {
                frmMain main = Ui.MainWindow();
                Import_ProspectsFRM wizard = OpenWizard(main, file);
                Ui.Call(wizard, "btnNext_Click");
                DataGridView preview = Ui.Get<DataGridView>(wizard, "dgPreview");
                // Subtracting 1 leaves out the grid's row for new entries, so 4 means the header
                // line is still shown as data; with chkFirstAsHeader ticked, 3 rows remain.
                Assert.Equal(4, preview.Rows.Count - 1);
                // The quoted name keeps its comma in one cell.
                Assert.Equal("Dup" + u + ", Inc", preview[0, 1].Value);
                Ui.Get<CheckBox>(wizard, "chkFirstAsHeader").Checked = true;
                Assert.Equal(3, preview.Rows.Count - 1);
                Assert.Equal("Tel1", preview.Columns[1].HeaderText);

                Ui.Call(wizard, "btnNext_Click");
                DataGridView mapping = Ui.Get<DataGridView>(wizard, "dgFieldMapping");
                DataView fields = (DataView)((DataGridViewComboBoxColumn)mapping.Columns["Mapped Fields"]).DataSource;
                Assert.Equal(new[] { "ProspectID", "Name", "Contact" }, fields.Cast<DataRowView>().Take(3).Select(r => (string)r["name"]).ToArray());
                for (int i = 0; i < Mapping.Length; i++) mapping["Mapped Fields", i].Value = Mapping[i];
                Ui.Get<CheckBox>(wizard, "chkAddFieldMapSaving").Checked = true;
                Ui.Get<CheckBox>(wizard, "chkAssignIDs").Checked = true;
                Ui.Call(wizard, "btnNext_Click");
                Assert.Equal(4, Ui.Get<TabControl>(wizard, "tabControl").SelectedIndex);
                DataTable duplicates = (DataTable)Ui.Get<DataGridView>(wizard, "dataGridView1").DataSource;
                Assert.Equal(new[] { "Dup" + u + ", Inc", "Zeta" + u }, duplicates.Rows.Cast<DataRow>().Select(r => (string)r["Name"]).OrderBy(n => n).ToArray());
                Ui.Answer(DialogResult.OK);
                Ui.Call(wizard, "btnImport_Click");
                wizard.Close();

                // Reopening the wizard on the same file shows whether the map saved by
                // chkAddFieldMapSaving comes back.
                wizard = OpenWizard(main, file);
                Ui.Call(wizard, "btnNext_Click");
                Ui.Get<CheckBox>(wizard, "chkFirstAsHeader").Checked = true;
                Ui.Call(wizard, "btnNext_Click");
                Application.DoEvents();
                Assert.Equal(Mapping, Mapped(Ui.Get<DataGridView>(wizard, "dgFieldMapping")));
            });
            // The preview's row for new entries is transferred too, as a row of its own.
            DataTable temp = Data.Rows(Data.Crm, "SELECT * FROM Import_Prospects_Temp ORDER BY ProspectID");
            // IDs are padded to five digits: with a counter of 41, the rows get 00042, 00043 and
            // 00044.
            Assert.Equal(new[] { (counter + 1).ToString("00000"), (counter + 2).ToString("00000"), (counter + 3).ToString("00000") },
                temp.Rows.Cast<DataRow>().Take(3).Select(r => (string)r["ProspectID"]).ToArray());
            Assert.Equal(new[] { "Dup" + u + ", Inc", "Zeta" + u, "Acct" + u }, temp.Rows.Cast<DataRow>().Take(3).Select(r => (string)r["Name"]).ToArray());
            // The counter advances once per temp row, including the new-entry row, so it ends at
            // the counter plus the temp table's row count.
            Assert.Equal(counter + temp.Rows.Count, Convert.ToInt32(Data.Scalar(Data.Crm, "SELECT CurrentID FROM TableIDs WHERE TableName = 'Prospect'")));
            DataTable imported = Data.Rows(Data.Crm, "SELECT InProspectID, Name, Contact, usrUserTypeID FROM Prospect WHERE ProspectID IN (SELECT ProspectID FROM Import_Prospects_Temp) ORDER BY ProspectID");
            // EU, Reseller and Accountant are expected to become user types 1, 2 and 3.
            Assert.Equal(new[] { 1, 2, 3 }, imported.Rows.Cast<DataRow>().Select(r => (int)r["usrUserTypeID"]).ToArray());
            Assert.Equal("Ann Lee", imported.Rows[0]["Contact"]);
            // ACCPAC_Adv = 1 on the first row expects software ID 1, and Quickbooks = 1 on the
            // second expects 12. The third row, with both 0, expects no accounting row, so the
            // scalar is null.
            Assert.Equal(1, Data.Scalar(Data.Crm, "SELECT ID_Accounting_Software FROM Prospect_Accounting_Details WHERE ID_Prospect = @p", "@p", imported.Rows[0]["InProspectID"]));
            Assert.Equal(12, Data.Scalar(Data.Crm, "SELECT ID_Accounting_Software FROM Prospect_Accounting_Details WHERE ID_Prospect = @p", "@p", imported.Rows[1]["InProspectID"]));
            Assert.Null(Data.Scalar(Data.Crm, "SELECT ID_Accounting_Software FROM Prospect_Accounting_Details WHERE ID_Prospect = @p", "@p", imported.Rows[2]["InProspectID"]));
        }

        [Fact]
        public void AssignedIDsGoOnPastTheDigitsAndPreviousThenNextTransfersAgain()
        {
            string u = Data.Letters();
            string file = Path.Combine(Path.GetTempPath(), "wide" + u + ".csv");
            // The first row's City is quoted because it contains a comma.
            File.WriteAllLines(file, new[] { "Name,Tel1,City", "One" + u + ",111,\"Town, " + u + "\"", "Two" + u + ",222,Plain" + u });
            object counter = Data.Scalar(Data.Crm, "SELECT CurrentID FROM TableIDs WHERE TableName = 'Prospect'");
            // Sorting as numbers puts 99999 before 100000, which text order would not.
            Func<string[]> ids = () => Data.Rows(Data.Crm, "SELECT ProspectID FROM Import_Prospects_Temp").Rows.Cast<DataRow>().Select(r => (string)r[0]).OrderBy(id => int.Parse(id)).ToArray();
            DataTable first = null;
            string[] again = null;
            try
            {
                // From 99998, the assigned IDs cross into six digits: 99999, 100000, and 100001
                // for the new-entry row.
                Data.Scalar(Data.Crm, "UPDATE TableIDs SET CurrentID = 99998 WHERE TableName = 'Prospect'");
                Ui.Run(() =>
                {
                    frmMain main = Ui.MainWindow();
                    Import_ProspectsFRM wizard = OpenWizard(main, file);
                    Ui.Call(wizard, "btnNext_Click");
                    Ui.Get<CheckBox>(wizard, "chkFirstAsHeader").Checked = true;
                    Ui.Call(wizard, "btnNext_Click");
                    DataGridView mapping = Ui.Get<DataGridView>(wizard, "dgFieldMapping");
                    for (int i = 0; i < 3; i++) mapping["Mapped Fields", i].Value = new[] { "Name", "Tel1", "City" }[i];
                    Ui.Get<CheckBox>(wizard, "chkAssignIDs").Checked = true;
                    Ui.Call(wizard, "btnNext_Click");
                    first = Data.Rows(Data.Crm, "SELECT ProspectID, City, Addr2 FROM Import_Prospects_Temp WHERE Name = @n", "@n", "One" + u);
                    Assert.Equal(new[] { "99999", "100000", "100001" }, ids());
                    // Going back to tab 2 and forward again transfers the rows a second time; the
                    // temp table is emptied first so only the new IDs are read.
                    Ui.Call(wizard, "btnPrevious_Click");
                    Assert.Equal(2, Ui.Get<TabControl>(wizard, "tabControl").SelectedIndex);
                    Data.Scalar(Data.Crm, "DELETE FROM Import_Prospects_Temp");
                    Ui.Call(wizard, "btnNext_Click");
                    again = ids();
                });
            }
            finally
            {
                Data.Scalar(Data.Crm, "UPDATE TableIDs SET CurrentID = @c WHERE TableName = 'Prospect'", "@c", counter);
            }
            // Addr2 is expected empty because no column maps to it.
            Assert.Equal(new object[] { "99999", "Town, " + u, "" }, first.Rows[0].ItemArray);
            // The counter went on from 100001, so the second transfer gets 100002 to 100004.
            Assert.Equal(new[] { "100002", "100003", "100004" }, again);
        }
    }
}
