/*
 * Tests the custom report form that menuItem11 opens by report name. For each test, the
 * constructor creates a report with a Yes/No choice field and a free-text field. Customers are
 * placed in a province and country of their own, so picking that province in the form's list
 * reaches just them. The tests check how the form shows the questions and checks customers out to
 * the logged-in employee in batches. They also cover releasing customers on close or Submit,
 * adding one from the search form, and storing answers or a skip reason.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DorraTecDLL.Business;
using Xunit;

namespace VeldeRex.Tests
{
    /// <summary>
    /// The phone questionnaire: a report of one question with options and one free-text
    /// question, asked of customers in a province of their own.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// A suffix from Data.Letters, added to every name, code and province below, so tests don't
        /// see each other's rows.
        /// </summary>
        private readonly string _u = Data.Letters();
        private readonly string _reportName;
        private readonly int _reportID, _choiceField, _textField;

        public ReportTests()
        {
            _reportName = "Survey " + _u;
            _reportID = Data.Insert(Data.Main, "usrCustomReports", "ReportName", _reportName);
            // Codes are Q1 and Q2 plus the suffix; the tests find the form's controls for each
            // field as pnl or txt followed by its code.
            _choiceField = Data.Insert(Data.Main, "usrReportFields", "ReportID", _reportID, "Code", "Q1" + _u, "Name", "Satisfied");
            Data.Insert(Data.Main, "usrReportFieldOptions", "FieldID", _choiceField, "OptionText", "Yes");
            Data.Insert(Data.Main, "usrReportFieldOptions", "FieldID", _choiceField, "OptionText", "No");
            _textField = Data.Insert(Data.Main, "usrReportFields", "ReportID", _reportID, "Code", "Q2" + _u, "Name", "Comments");
        }

        /// <summary>
        /// The province as the form lists it: area, a colon and a space, then country.
        /// </summary>
        private string Province { get { return "Prov" + _u + ": Land" + _u; } }

        /// <summary>
        /// Creates a customer in this test's province with phone "555-" plus the CustID; extra
        /// column and value pairs are appended after these.
        /// </summary>
        private int Customer(string custID, params object[] columns)
        {
            return Data.Customer(custID, "Name " + custID, new object[] { "Area", "Prov" + _u, "Cntry", "Land" + _u, "Tel1", "555-" + custID }.Concat(columns).ToArray());
        }

        /// <summary>
        /// The main window gives the logged-in employee, whose ID the check-out assertions compare
        /// with.
        /// </summary>
        private CustomReportFrm OpenReport(out frmMain main, out Employee employee)
        {
            main = Ui.MainWindow(out employee);
            Ui.MenuEntry(main, "menuItem11", _reportName);
            return Ui.Child<CustomReportFrm>(main);
        }

        private CustomReportFrm OpenReport()
        {
            frmMain main;
            Employee employee;
            return OpenReport(out main, out employee);
        }

        /// <summary>
        /// Picks the province and gets more customers; unless told otherwise, of every type,
        /// status and product, as unticking the product boxes does.
        /// </summary>
        private static void GetMoreCustomers(CustomReportFrm report, string province, bool anyProduct = true)
        {
            if (anyProduct)
            {
                foreach (string box in new[] { "chkAcclaim", "chkPlatinum", "chkClarity" }) Ui.Get<CheckBox>(report, box).Checked = false;
            }
            ListBox provinces = Ui.Get<ListBox>(report, "lstProvinces");
            // IndexOf gives -1 for a province not listed, which leaves none selected.
            provinces.SelectedIndex = provinces.Items.IndexOf(province);
            Ui.Call(report, "btnGetMoreCustomers_Click");
        }

        private static string[] Listed(CustomReportFrm report)
        {
            return Ui.Get<ListBox>(report, "lstMyCustomers").Items.Cast<string>().ToArray();
        }

        private static object CheckedOutBy(string custID)
        {
            // Holds the ID of the employee who checked the customer out, or DBNull when free.
            return Data.Scalar(Data.Main, "SELECT usrCheckedOutBy FROM Cust WHERE CustID = @c", "@c", custID);
        }

        [Fact]
        public void TheFormShowsTheReportsQuestionsAndTheCustomersProvinces()
        {
            Customer("R" + _u);
            Ui.Run(() =>
            {
                CustomReportFrm report = OpenReport();
                Assert.Equal(_reportName, Ui.Get<Label>(report, "lblReportName").Text);
                Panel fields = Ui.Get<Panel>(report, "pnlReportFields");
                // The radio buttons sit in the panel in reverse of option order, hence the Reverse
                // before comparing.
                Assert.Equal(new[] { "Yes", "No" }, fields.Controls["pnlQ1" + _u].Controls.Cast<Control>().OfType<RadioButton>().Select(r => r.Text).Reverse().ToArray());
                Assert.IsType<TextBox>(fields.Controls["pnlQ2" + _u].Controls["txtQ2" + _u]);
                Assert.Contains(Province, Ui.Get<ListBox>(report, "lstProvinces").Items.Cast<string>());
            });
        }

        [Fact]
        public void GetMoreCustomersChecksOutUpToTenFreeMatchingCustomersAndADoubleClickSelectsOne()
        {
            // The product item that the matching customers own; each owner gets a copy that
            // expires a year from now.
            int acclaim = Data.Insert(Data.Main, "Item", "ItemID", "AC" + _u, "Descr1", "Acclaim " + _u);
            Func<string, int> owner = custID =>
            {
                int id = Customer(custID);
                Data.Insert(Data.Main, "usrCustomerProducts", "ExID", id, "ProductID", acclaim, "ExpiryDate", DateTime.Now.AddYears(1));
                return id;
            };
            owner("H" + _u);
            Data.Scalar(Data.Main, "UPDATE Cust SET usrCheckedOutBy = 999999 WHERE CustID = @c", "@c", "H" + _u);
            owner("S" + _u);
            Data.Scalar(Data.Main, "UPDATE Cust SET usrUserTypeID = 2 WHERE CustID = @c", "@c", "S" + _u);
            owner("I" + _u);
            Data.Scalar(Data.Main, "UPDATE Cust SET CustInactive = 1 WHERE CustID = @c", "@c", "I" + _u);
            int expired = Customer("X" + _u);
            Data.Insert(Data.Main, "usrCustomerProducts", "ExID", expired, "ProductID", acclaim, "ExpiryDate", DateTime.Now.AddYears(-1));
            Customer("N" + _u);
            // Eleven free owners, F10 to F20, one more than the ten a batch may take.
            List<string> free = Enumerable.Range(10, 11).Select(i => "F" + i + _u).ToList();
            free.ForEach(c => owner(c));
            string[] listed = null;
            Employee employee = null;
            Ui.Run(() =>
            {
                frmMain main;
                CustomReportFrm report = OpenReport(out main, out employee);
                // chkAcclaim is left alone here and in GetMoreCustomers with false, so the search
                // is limited by that box.
                foreach (string box in new[] { "chkReseller", "chkInactive", "chkPlatinum", "chkClarity" }) Ui.Get<CheckBox>(report, box).Checked = false;
                GetMoreCustomers(report, Province, false);
                listed = Listed(report);
                ListBox list = Ui.Get<ListBox>(report, "lstMyCustomers");
                // Double-clicking the fourth customer fills its ID and phone into the form and
                // puts its ID in the main window's title.
                list.SelectedIndex = 3;
                Ui.Call(report, "lstMyCustomers_DoubleClick");
                Assert.Equal(listed[3], Ui.Get<TextBox>(report, "txtCustomerID").Text);
                Assert.Equal("555-" + listed[3], Ui.Get<TextBox>(report, "txtPhone").Text);
                Assert.Contains(listed[3], main.Text);
                // Closing the form releases the customers still listed, so the list is emptied to
                // keep the check-outs for the assertions below.
                Ui.Get<ListBox>(report, "lstMyCustomers").Items.Clear();
            });
            // Ten of the eleven free owners, none of the others, all checked out to this employee.
            Assert.Equal(10, listed.Length);
            Assert.Empty(listed.Except(free));
            Assert.All(listed, c => Assert.Equal(employee.getEmployeeID(), CheckedOutBy(c)));
        }

        [Fact]
        public void ClosingTheFormReleasesTheCustomersStillListed()
        {
            Customer("A" + _u);
            Customer("B" + _u);
            Ui.Run(() =>
            {
                CustomReportFrm report = OpenReport();
                GetMoreCustomers(report, Province);
                Assert.Equal(2, Listed(report).Length);
                // Closing must set usrCheckedOutBy back to DBNull for both listed customers.
                report.Close();
            });
            Assert.Equal(DBNull.Value, CheckedOutBy("A" + _u));
            Assert.Equal(DBNull.Value, CheckedOutBy("B" + _u));
        }

        [Fact]
        public void TheSButtonAddsAFreeCustomerFromTheSearchAndRefusesACheckedOutOne()
        {
            Customer("Free" + _u);
            Customer("Held" + _u, "usrCheckedOutBy", 999999);
            // A customer in another area, used later for a batch from a different province.
            Data.Customer("Else" + _u, "Elsewhere", "Area", "Else" + _u, "Cntry", "Land" + _u);
            Ui.Run(() =>
            {
                frmMain main;
                Employee employee;
                CustomReportFrm report = OpenReport(out main, out employee);
                // The S button opens the main window's search form, whose double-click then feeds
                // the report.
                Ui.Call(report, "btnSelect_Click");
                SearchUsersFrm search = main.getSearchUserFrm();
                foreach (string custID in new[] { "Free" + _u, "Held" + _u })
                {
                    Ui.Get<TextBox>(search, "txtCustomerID").Text = custID;
                    Ui.Call(search, "btnSearch_Click");
                    DataGrid grid = search.getSearchResultGrid();
                    grid.CurrentRowIndex = 0;
                    // Answers the message box that a refused customer brings up.
                    Ui.Answer(DialogResult.OK);
                    Ui.Call(grid, "OnDoubleClick", EventArgs.Empty);
                    // Lets pending window messages run so the double-click reaches the report
                    // before the next search.
                    Application.DoEvents();
                }
                Assert.Equal(new[] { "Free" + _u }, Listed(report));
                Assert.Equal("Free" + _u, Ui.Get<TextBox>(report, "txtCustomerID").Text);
                Assert.Equal(employee.getEmployeeID(), CheckedOutBy("Free" + _u));
                // A new batch from another province leaves the selected customer out; Submit still
                // releases it.
                GetMoreCustomers(report, "Else" + _u + ": Land" + _u);
                Ui.Call(report, "btnSubmit_Click");
                Assert.Equal(new[] { "Else" + _u }, Listed(report));
                // A double-click in a search with no match leaves the report as it was.
                Ui.Get<TextBox>(search, "txtCustomerID").Text = "None" + _u;
                Ui.Call(search, "btnSearch_Click");
                Ui.Call(search.getSearchResultGrid(), "OnDoubleClick", EventArgs.Empty);
                Assert.Equal(new[] { "Else" + _u }, Listed(report));
                // The earlier Submit cleared the customer ID, and the empty search's double-click
                // leaves it empty.
                Assert.Equal("", Ui.Get<TextBox>(report, "txtCustomerID").Text);
                Ui.Call(report, "btnSubmit_Click");
                Ui.Get<ListBox>(report, "lstMyCustomers").Items.Clear();
                // Once the form is closed, a double-click in the search still open is the main
                // window's alone.
                report.Close();
                Ui.Get<TextBox>(search, "txtCustomerID").Text = "Held" + _u;
                Ui.Call(search, "btnSearch_Click");
                search.getSearchResultGrid().CurrentRowIndex = 0;
                Ui.Call(search.getSearchResultGrid(), "OnDoubleClick", EventArgs.Empty);
                // With the report closed, the checked-out customer opens in the main window
                // instead of being refused.
                Assert.Contains("Held" + _u, main.Text);
            });
            // Free was released by Submit; the Submit with no customer selected must store no
            // completion row under ExID -1.
            Assert.Equal(DBNull.Value, CheckedOutBy("Free" + _u));
            Assert.Equal(new[] { "Customer Currently Checked Out", "Select a customer first please!" }, Ui.Messages.ToArray());
            Assert.Empty(Data.Rows(Data.Main, "SELECT * FROM usrCustomerRptComplete WHERE ExID = -1").Rows);
        }

        [Fact]
        public void SubmitStoresTheAnswersOrTheReasonAndReleasesTheCustomer()
        {
            // Three customers, each finished a different way: answered, skipped or call back.
            int answered = Customer("Ans" + _u), skipped = Customer("Skp" + _u), callBack = Customer("Cbk" + _u);
            Employee employee = null;
            Ui.Run(() =>
            {
                frmMain main;
                CustomReportFrm report = OpenReport(out main, out employee);
                // Submit before any customer is picked gives the only message the test expects.
                Ui.Call(report, "btnSubmit_Click");
                GetMoreCustomers(report, Province);
                ListBox list = Ui.Get<ListBox>(report, "lstMyCustomers");
                Panel fields = Ui.Get<Panel>(report, "pnlReportFields");
                // The box "complete" is ticked and disabled: it must still be ticked after earlier Submits.
                foreach (string custID in new[] { "Skp" + _u, "Cbk" + _u, "Ans" + _u })
                {
                    list.SelectedIndex = list.Items.IndexOf(custID);
                    Ui.Call(report, "lstMyCustomers_DoubleClick");
                    // Only the answered customer has the choice and text fields filled in.
                    if (custID.StartsWith("Ans"))
                    {
                        ((RadioButton)fields.Controls["pnlQ1" + _u].Controls.Cast<Control>().First(c => c.Text == "No")).Checked = true;
                        fields.Controls["pnlQ2" + _u].Controls["txtQ2" + _u].Text = "Wants training";
                    }
                    // Both boxes are set for every customer, so no tick carries over from the
                    // customer before.
                    Ui.Get<CheckBox>(report, "chkSkipCustomer").Checked = custID.StartsWith("Skp");
                    Ui.Get<CheckBox>(report, "chkCallBack").Checked = custID.StartsWith("Cbk");
                    Ui.Call(report, "btnSubmit_Click");
                    Assert.Equal("", Ui.Get<TextBox>(report, "txtCustomerID").Text);
                }
                Assert.Empty(Listed(report));
            });
            Assert.Equal(new[] { "Select a customer first please!" }, Ui.Messages.ToArray());
            Func<int, DataRow> completion = id => Data.Rows(Data.Main, "SELECT * FROM usrCustomerRptComplete WHERE ExID = @e", "@e", id).Rows.Cast<DataRow>().Single();
            // The answered customer's row is complete with SkippedCustomer 0, this report and this
            // employee; a skip stores 1 and a call back stores 2.
            Assert.Equal(new object[] { true, 0, _reportID, employee.getEmployeeID() }, new[] { completion(answered)["IsComplete"], completion(answered)["SkippedCustomer"], completion(answered)["ID_Report"], completion(answered)["ID_EMP"] });
            Assert.Equal(1, completion(skipped)["SkippedCustomer"]);
            Assert.Equal(2, completion(callBack)["SkippedCustomer"]);
            DataTable responses = Data.Rows(Data.Main, "SELECT ID_ReportField, CRR_VALUE, ExID FROM usrCustomerRptResponses WHERE ReportID = @r ORDER BY ID_ReportField", "@r", _reportID);
            // One response per field, the choice stored as its option text, all under the answered
            // customer, so the skipped and call-back customers store none.
            Assert.Equal(new[] { _choiceField + "=No", _textField + "=Wants training" }, responses.Rows.Cast<DataRow>().Select(r => r[0] + "=" + r[1]).ToArray());
            Assert.All(responses.Rows.Cast<DataRow>(), r => Assert.Equal(answered, r["ExID"]));
            Assert.All(new[] { "Ans", "Skp", "Cbk" }, c => Assert.Equal(DBNull.Value, CheckedOutBy(c + _u)));
        }
    }
}
