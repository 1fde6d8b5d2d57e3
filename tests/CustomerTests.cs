/*
 * Drives two customer screens through the main window against real database rows. The first test
 * seeds two customers sharing a unique prefix and checks that each search field alone narrows the
 * results to one of them. It then checks row selection, the record count, the joined columns, and
 * that a double-click makes a customer current. The second opens the system users list,
 * double-clicks the seeded customer through a dialog handler and checks that it becomes current.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DorraTecDLL.Business;
using Xunit;

namespace VeldeRex.Tests
{
    public class CustomerTests
    {
        [Fact]
        public void SearchCustomersFiltersByEveryFieldAndADoubleClickMakesTheCustomerCurrent()
        {
            string u = Data.Unique("");
            Data.Insert(Data.Crm, "Prospect", "Name", "Prospect " + u, "Sales_Stage", "Lead");
            // Customer A has a value in every field the search form filters by; customer B differs
            // in each, and also has user type 2 and is inactive, so any single filter should leave
            // A alone.
            int inCustID = Data.Customer("S" + u + "A", "Acme" + u, "Contact", "Ann" + u, "City", "Tor" + u, "Area", "ON" + u,
                "Tel1", "416" + u, "Fax", "905" + u, "Zip", "M5" + u, "Cntry", "CAN", "Email", "a" + u + "@x.example",
                "usrReseller", "RS" + u, "Addr1", "1 Main " + u);
            Data.Customer("S" + u + "B", "Bolt" + u, "Contact", "Bob" + u, "City", "Van" + u, "Area", "BC" + u, "Tel1", "604" + u,
                "Fax", "778" + u, "Zip", "V6" + u, "Cntry", "US", "Email", "b" + u + "@x.example", "usrReseller", "XX" + u,
                "Addr1", "2 Side " + u, "usrUserTypeID", 2, "CustInactive", true);
            Ui.Run(() =>
            {
                Employee employee;
                frmMain main = Ui.MainWindow(out employee);
                // The note's ExID is the customer ID as text; its date is what LastUpdate is
                // expected to show for A.
                Data.Insert(Data.Crm, "usrCustomerNotes", "ExID", inCustID.ToString(), "NoteDateTime", new DateTime(2026, 3, 4), "NoteSubject", "Called");
                // Checks A out to the logged-in employee so UserCheckedOutBy can be compared with
                // that employee's ScreenName.
                Data.Scalar(Data.Main, "UPDATE Cust SET usrCheckedOutBy = @e WHERE InCustID = @c", "@e", employee.getEmployeeID(), "@c", inCustID);
                Ui.Menu(main, "menuItem2");
                SearchUsersFrm search = Ui.Child<SearchUsersFrm>(main);
                // The empty results grid loses the focus, as when a user clicks it and then a box.
                Ui.Call(search.getSearchResultGrid(), "OnLeave", EventArgs.Empty);
                string[] boxes = { "txtCompanyName", "txtContact", "txtCity", "txtState", "txtPhone", "txtFax", "txtPostalCode", "txtEmail", "txtReseller", "txtAddress" };
                string[] values = { "Acme" + u, "Ann" + u, "Tor" + u, "ON" + u, "416" + u, "905" + u, "M5" + u, "a" + u, "RS" + u, "Main " + u };
                string[] combos = { "cmbCountry", "cmbUserType", "cmbStatus" };
                Func<DataTable> search_ = () =>
                {
                    Ui.Call(search, "btnSearch_Click");
                    return (DataTable)search.getSearchResultGrid().DataSource;
                };
                // A click on a row header through the grid's mouse path selects that row.
                DataGrid grid = search.getSearchResultGrid();
                // The press is at x = 2, inside the row header, and 2 pixels below the top of row
                // r's first cell, so it lands on that row.
                Action<int> clickRowHeader = r => Ui.Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, grid.GetCellBounds(r, 0).Y + 2, 0));
                Ui.Get<TextBox>(search, "txtCustomerID").Text = "S" + u;
                Assert.Equal(2, search_().Rows.Count);
                clickRowHeader(1);
                Assert.True(grid.IsSelected(1));
                // Thirteen passes, each testing one filter alone: every box is cleared and every
                // combo reset to index 0 first. Passes 0 to 9 fill one text box; passes 10 to 12
                // pick index 1 in one combo. For example, i = 11 picks End user, which matches A's
                // default type 1 but not B's type 2. The customer ID box keeps S plus u
                // throughout, so each search is limited to the two seeded customers.
                for (int i = 0; i < boxes.Length + combos.Length; i++)
                {
                    foreach (string box in boxes) Ui.Get<TextBox>(search, box).Text = "";
                    foreach (string combo in combos) Ui.Get<ComboBox>(search, combo).SelectedIndex = 0;
                    if (i < boxes.Length) Ui.Get<TextBox>(search, boxes[i]).Text = values[i];
                    else Ui.Get<ComboBox>(search, combos[i - boxes.Length]).SelectedIndex = 1;
                    DataTable found = search_();
                    Assert.True(found.Rows.Count == 1, "filter " + i);
                    Assert.Equal("S" + u + "A", found.Rows[0]["CustID"]);
                }
                Assert.Equal(new[] { "Select A Type", "End user", "Reseller", "Both - End user and reseller", "Admin" }, Ui.Get<ComboBox>(search, "cmbUserType").Items.Cast<object>().Select(o => o.ToString()).ToArray());
                // After the loop, cmbStatus is still at index 1 and the other filters are cleared,
                // so this search returns A alone.
                DataRow row = search_().Rows[0];
                Assert.Equal("# Of Records 1", Ui.Get<Label>(search, "label12").Text);
                Assert.Equal("End user", row["usrUserTypeDesc"]);
                Assert.Equal(new DateTime(2026, 3, 4), row["LastUpdate"]);
                Assert.Equal(Data.Scalar(Data.Crm, "SELECT ScreenName FROM App_Users WHERE ID = @id", "@id", employee.getEmployeeID()), row["UserCheckedOutBy"]);

                // The row selected in the longer result is let go, so the shorter one takes the click.
                clickRowHeader(0);
                // With one row left, the double-click makes its customer current, and the main
                // window's title then contains A's CustID.
                Ui.Call(grid, "OnDoubleClick", EventArgs.Empty);
                Assert.Contains("S" + u + "A", main.Text);
                // A search with no match leaves an empty grid that still takes the focus, and a
                // double-click in it leaves the current customer as it was.
                Ui.Get<TextBox>(search, "txtCustomerID").Text = "None" + u;
                Assert.Equal(0, search_().Rows.Count);
                Ui.Call(grid, "OnEnter", EventArgs.Empty);
                Ui.Call(grid, "OnDoubleClick", EventArgs.Empty);
                Assert.Contains("S" + u + "A", main.Text);
            });
        }

        [Fact]
        public void SystemUsersListsCustomersWithTheirTypeAndTheDoubleClickedOneBecomesCurrent()
        {
            string custID = Data.Unique("U");
            // User type 2 is expected to show as Reseller in the list.
            Data.Customer(custID, "Listed " + custID, "usrUserTypeID", 2);
            Ui.Run(() =>
            {
                frmMain main = Ui.MainWindow();
                DataTable listed = null;
                // The handler receives the form the menu below opens. It keeps the grid's table
                // for the assertions, moves the current row to the seeded customer, and raises the
                // double-click.
                Ui.Answer(form =>
                {
                    DataGrid grid = Ui.Get<DataGrid>(form, "dgAvailableCustomers");
                    listed = (DataTable)grid.DataSource;
                    for (int i = 0; i < listed.Rows.Count; i++)
                    {
                        if ((string)listed.Rows[i]["CustID"] == custID) grid.CurrentRowIndex = i;
                    }
                    Ui.Call(form, "dgAvailableCustomers_DoubleClick");
                });
                Ui.Menu(main, "menuItem3");
                Assert.Equal("Reseller", listed.Select("CustID = '" + custID + "'")[0]["usrUserTypeDesc"]);
                Assert.Equal("VeldeRex - " + custID + " Listed " + custID, main.Text);
            });
        }
    }
}
