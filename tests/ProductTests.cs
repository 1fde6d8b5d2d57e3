/*
 * Drives the customer products and item details screens through their grids and checks what
 * reaches the Main database. Cells are typed with Ui.Enter or clicked with Ui.Click, the save
 * handler is called twice, and the screen is closed and reopened so the values are read back from
 * stored rows. The delete test walks through the manager log-in that deleting a product asks for:
 * a wrong password, then a user outside Manager, then the manager.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DorraTecDLL.Business;
using DorraTecDLL.Data;
using Xunit;

namespace VeldeRex.Tests
{
    public class ProductTests
    {
        [Fact]
        public void CustomerProductsShowsTheModulesAndSavesEditedAndNewRowsAsTheUserEntersThem()
        {
            Catalog catalog = new Catalog();
            object demoShown = null, newProductShown = null;
            Ui.Run(() =>
            {
                frmMain main = Ui.MainWindow();
                // The first rows show the catalog's product and its module A with key OLD-KEY.
                CustomerProducts products = catalog.OpenProducts(main);
                DataGridView productGrid = Ui.Get<DataGridView>(products, "dgvCustProducts");
                DataGridView moduleGrid = Ui.Get<DataGridView>(products, "dgModules");
                Assert.Equal("Payroll " + catalog.Code, productGrid["dgViewItems", 0].FormattedValue);
                Assert.Equal("Module A " + catalog.Code, moduleGrid["dgModule", 0].FormattedValue);
                Assert.Equal("OLD-KEY", moduleGrid["dgActivationKey", 0].Value);

                // Typed month first: "05/06" is stored below as month 5, day 6.
                Ui.Enter(productGrid, "dgExpiryDate", 0, "05/06/2027");
                Ui.Enter(productGrid, "dgSerialNumber", 0, "SER-EDITED");
                Ui.Enter(moduleGrid, "dgActivationKey", 0, "KEY-EDITED");
                // Ticks the first module's demo cell; the module row added next keeps IsDemo
                // false.
                Ui.Click(moduleGrid, "dgDemo", 0);
                // Typing a module name into the grid's new row adds module B under the same
                // product.
                Ui.Enter(moduleGrid, "dgModule", 1, "Module B " + catalog.Code);
                // Save runs twice; the row counts below show the second call adds no duplicates.
                Ui.Call(products, "btnSave_Click");
                Ui.Call(products, "btnSave_Click");

                // A product entered in the grid's new row is stored as a second
                // usrCustomerProducts row for the same customer, with the catalog's ItemID.
                Ui.Enter(productGrid, "dgViewItems", 1, "Payroll " + catalog.Code);
                Ui.Enter(productGrid, "dgExpiryDate", 1, "01/02/2028");
                Ui.Enter(productGrid, "dgSerialNumber", 1, "SER-NEW");
                Ui.Call(products, "btnSave_Click");
                Ui.Call(products, "btnSave_Click");
                products.Close();

                // Reopened, so the demo tick and the new row's product name must come from the
                // stored rows.
                products = catalog.OpenProducts(main);
                demoShown = Ui.Get<DataGridView>(products, "dgModules")["dgDemo", 0].Value;
                newProductShown = Ui.Get<DataGridView>(products, "dgvCustProducts")["dgViewItems", 1].FormattedValue;
            });
            DataTable stored = Data.Rows(Data.Main, "SELECT ID, ProductID, ExpiryDate, SerialNumber FROM usrCustomerProducts WHERE ExID = @c ORDER BY ID", "@c", catalog.InCustID);
            Assert.Equal(2, stored.Rows.Count);
            Assert.Equal(new DateTime(2027, 5, 6), stored.Rows[0]["ExpiryDate"]);
            Assert.Equal("SER-EDITED", stored.Rows[0]["SerialNumber"]);
            DataTable modules = Data.Rows(Data.Main, "SELECT ModuleItemID, IsDemo, ActivationKey FROM usrCustomerProductModules WHERE CustomerProductID = @p ORDER BY ID", "@p", catalog.ProductID);
            // The boxed values must match in type as well: int ID, bool demo flag, string key.
            Assert.Equal(new object[] { catalog.ModuleItemA, true, "KEY-EDITED" }, modules.Rows[0].ItemArray);
            // Only ModuleItemID and IsDemo of the added module are compared; its key is not
            // checked.
            Assert.Equal(new object[] { catalog.ModuleItemB, false }, modules.Rows[1].ItemArray.Take(2).ToArray());
            Assert.Equal(2, modules.Rows.Count);
            Assert.Equal(new object[] { catalog.ItemID, new DateTime(2028, 1, 2), "SER-NEW" }, stored.Rows[1].ItemArray.Skip(1).ToArray());
            Assert.Equal(true, demoShown);
            Assert.Equal("Payroll " + catalog.Code, newProductShown);
        }

        [Fact]
        public void DeleteProductNeedsAManagersLogInAndRemovesTheProductWithItsModules()
        {
            Catalog catalog = new Catalog();
            string manager = Data.Unique("mgr"), clerk = Data.Unique("clk");
            int managerID = Data.Insert(Data.Crm, "App_Users", "ScreenName", manager, "Password", "boss");
            Data.Insert(Data.Crm, "App_Users", "ScreenName", clerk, "Password", "clerk");
            Data.Insert(Data.Crm, "App_Users_Security_Groups", "ID_User", managerID, "ID_Security_Group", Data.Scalar(Data.Crm, "SELECT ID FROM App_Security_Groups WHERE Name = 'Manager'"));
            Ui.Run(() =>
            {
                frmMain main = Ui.MainWindow();
                CustomerProducts products = catalog.OpenProducts(main);
                // Each log-in is tried in turn: a wrong password and a user outside Manager must
                // both leave the product, and only the manager with the right password deletes it.
                foreach (string[] login in new[] { new[] { manager, "wrong" }, new[] { clerk, "clerk" }, new[] { manager, "boss" } })
                {
                    // Checked before each attempt, so the product is shown to survive every failed
                    // log-in.
                    Assert.Equal(1L, Convert.ToInt64(Data.Scalar(Data.Main, "SELECT COUNT(*) FROM usrCustomerProducts WHERE ID = @id", "@id", catalog.ProductID)));
                    // These three answers stand, in order, for the confirmation box, the log-in
                    // form and the closing message that btnDelete_Click shows.
                    Ui.Answer(DialogResult.OK);
                    Ui.Answer(form => { ((LogIn)form).txtScreenName.Text = login[0]; ((LogIn)form).txtPassword.Text = login[1]; form.DialogResult = DialogResult.OK; });
                    Ui.Answer(DialogResult.OK);
                    Ui.Call(products, "btnDelete_Click");
                }
                // The grid is bound to a DataView, which must be empty after the delete.
                Assert.Equal(0, ((DataView)Ui.Get<DataGridView>(products, "dgvCustProducts").DataSource).Count);
            });
            string sure = "Are you sure you want to delete this product from the customer?\nThis is permenant and can not be undone!";
            string failed = "Manager authentication failed. The product was not deleted.";
            // Each failed attempt records the confirmation and then the failure text; the last
            // attempt ends with the success message.
            Assert.Equal(new[] { sure, failed, sure, failed, sure, "Customer Product Deleted Successfully" }, Ui.Messages.ToArray());
            Assert.Equal(0L, Convert.ToInt64(Data.Scalar(Data.Main, "SELECT COUNT(*) FROM usrCustomerProducts WHERE ID = @id", "@id", catalog.ProductID)));
            // Deleting the product also removes its module rows.
            Assert.Equal(0L, Convert.ToInt64(Data.Scalar(Data.Main, "SELECT COUNT(*) FROM usrCustomerProductModules WHERE CustomerProductID = @id", "@id", catalog.ProductID)));
        }

        [Fact]
        public void ItemDetailsShowsTheItemAndSavesEditedAndAddedRowsAsTheUserEntersThem()
        {
            Catalog catalog = new Catalog();
            // An existing link and download give each grid a first row to edit, with the new row
            // below it.
            int link = Data.Insert(Data.Main, "usrItemModuleLinks", "ItemID", catalog.ItemID, "ModuleItemID", catalog.ModuleItemA, "Price", 10.0, "RenewalPrice", 2.0);
            int download = Data.Insert(Data.Main, "usrProductDownloads", "ExID", catalog.ItemID, "IsCurrentProduct", false, "FileName", "old.exe", "ProductVersion", 1.0, "ProductYear", 2025, "DownloadOrder", 1);
            string[] shown = null;
            Ui.Run(() =>
            {
                frmMain main = Ui.MainWindow();
                Ui.MenuEntry(main, "menuItem10", catalog.ItemID);
                ItemDetailsFrm details = Ui.Child<ItemDetailsFrm>(main);
                Assert.Equal("IT" + catalog.Code, Ui.Get<TextBox>(details, "txtItem").Text);
                DataGridView links = Ui.Get<DataGridView>(details, "dgAvailableModules");
                // The stored price 10.0 shows in the cell as "10".
                Assert.Equal("10", links["dgPrice", 0].Value);
                Ui.Enter(links, "dgPrice", 0, "12.5");
                Ui.Enter(links, "dgViewModule", 1, "Module B " + catalog.Code);
                Ui.Enter(links, "dgPrice", 1, "3");
                // The downloads grid is on the second tab, selected before it is used.
                Ui.Get<TabControl>(details, "tabControl1").SelectedIndex = 1;
                DataGridView downloads = Ui.Get<DataGridView>(details, "dgProductDownload");
                Assert.Equal("old.exe", downloads["dgFileName", 0].Value);
                Ui.Enter(downloads, "dgProductYear", 0, "2027");
                Ui.Click(downloads, "dgCurrentProduct", 0);
                string[] typed = { "Setup", "setup.exe", "2.5", "2026", "2", "Module A " + catalog.Code };
                string[] columns = { "dgFileDescription", "dgFileName", "dgProductVersion", "dgProductYear", "dgDownloadOrder", "dgCountryCondition" };
                // Fills the new download row cell by cell; the country condition takes a module
                // name and stores that module's item ID.
                for (int i = 0; i < typed.Length; i++) Ui.Enter(downloads, columns[i], 1, typed[i]);
                Ui.Call(details, "btnSave_Click");
                Ui.Call(details, "btnSave_Click");
                details.Close();

                Ui.MenuEntry(main, "menuItem10", catalog.ItemID);
                details = Ui.Child<ItemDetailsFrm>(main);
                downloads = Ui.Get<DataGridView>(details, "dgProductDownload");
                // Read after reopening: the added link's module name, the new download's country
                // condition and the old download's current flag, each turned into a string.
                shown = new[] { Ui.Get<DataGridView>(details, "dgAvailableModules")["dgViewModule", 1].FormattedValue, downloads["dgCountryCondition", 1].FormattedValue, downloads["dgCurrentProduct", 0].Value }
                    .Select(v => v.ToString()).ToArray();
            });
            Assert.Equal(12.5, Data.Scalar(Data.Main, "SELECT Price FROM usrItemModuleLinks WHERE ID = @id", "@id", link));
            Assert.Equal(3.0, Data.Scalar(Data.Main, "SELECT Price FROM usrItemModuleLinks WHERE ItemID = @i AND ModuleItemID = @m", "@i", catalog.ItemID, "@m", catalog.ModuleItemB));
            // Two links in all: the edited one and the added one, so the double save added no row.
            Assert.Equal(2L, Convert.ToInt64(Data.Scalar(Data.Main, "SELECT COUNT(*) FROM usrItemModuleLinks WHERE ItemID = @i", "@i", catalog.ItemID)));
            DataTable stored = Data.Rows(Data.Main, "SELECT * FROM usrProductDownloads WHERE ExID = @i ORDER BY ID", "@i", catalog.ItemID);
            Assert.Equal(2, stored.Rows.Count);
            Assert.Equal(2027, stored.Rows[0]["ProductYear"]);
            Assert.Equal("setup.exe", stored.Rows[1]["FileName"]);
            Assert.Equal(catalog.ModuleItemA, stored.Rows[1]["CountryCondition"]);
            Assert.Equal(new object[] { true, false }, new[] { stored.Rows[0]["IsCurrentProduct"], stored.Rows[1]["IsCurrentProduct"] });
            Assert.Equal(new[] { "Module B " + catalog.Code, "Module A " + catalog.Code, "True" }, shown);
        }
    }
}
