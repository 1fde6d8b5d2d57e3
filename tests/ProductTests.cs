using System;
using System.Data;
using System.Windows.Forms;
using DorraTecDLL.Business;
using DorraTecDLL.Data;
using Xunit;

namespace VeldeRex.Tests
{
    public class ProductTests
    {
        [Fact]
        public void CustomerProductsShowsTheModulesAndSavesEditedAndNewRows()
        {
            Catalog catalog = new Catalog();
            Ui.Run(() =>
            {
                frmMain main = Ui.MainWindow();
                CustomerProducts products = catalog.OpenProducts(main);
                DataGridView productGrid = Ui.Get<DataGridView>(products, "dgvCustProducts");
                DataGridView moduleGrid = Ui.Get<DataGridView>(products, "dgModules");
                Assert.Equal("SER" + catalog.Code, productGrid["dgSerialNumber", 0].Value);
                Assert.Equal("OLD-KEY", moduleGrid["dgActivationKey", 0].Value);

                productGrid["dgExpiryDate", 0].Value = "05/06/2027";
                productGrid["dgSerialNumber", 0].Value = "SER-EDITED";
                moduleGrid["dgActivationKey", 0].Value = "KEY-EDITED";
                ((DataView)moduleGrid.DataSource).Table.Rows.Add(catalog.ModuleItemB.ToString(), "False", "KEY-NEW", "", "");
                Ui.Call(products, "btnSave_Click");

                ((DataView)productGrid.DataSource).Table.Rows.Add(0, "", catalog.ItemID.ToString(), "01/02/2028", "SER-NEW", "");
                productGrid.CurrentCell = productGrid["dgSerialNumber", 1];
                Ui.Call(products, "btnSave_Click");
            });
            DataTable stored = Data.Rows(Data.Main, "SELECT ID, ExpiryDate, SerialNumber FROM usrCustomerProducts WHERE ExID = @c ORDER BY ID", "@c", catalog.InCustID);
            Assert.Equal(new DateTime(2027, 5, 6), stored.Rows[0]["ExpiryDate"]);
            Assert.Equal("SER-EDITED", stored.Rows[0]["SerialNumber"]);
            Assert.Equal("KEY-EDITED", Data.Scalar(Data.Main, "SELECT ActivationKey FROM usrCustomerProductModules WHERE ID = @id", "@id", catalog.ProductModuleA));
            Assert.Equal("KEY-NEW", Data.Scalar(Data.Main, "SELECT ActivationKey FROM usrCustomerProductModules WHERE CustomerProductID = @p AND ModuleItemID = @m",
                "@p", catalog.ProductID, "@m", catalog.ModuleItemB));
            Assert.Equal("SER-NEW", stored.Rows[1]["SerialNumber"]);
            Assert.Equal(new DateTime(2028, 1, 2), stored.Rows[1]["ExpiryDate"]);
        }

        [Fact]
        public void DeleteProductNeedsAManagerLogInAndRemovesTheProductWithItsModules()
        {
            Catalog catalog = new Catalog();
            string manager = Data.Unique("mgr");
            Data.Insert(Data.Crm, "App_Users", "ScreenName", manager, "Password", "boss");
            Ui.Run(() =>
            {
                frmMain main = Ui.MainWindow();
                CustomerProducts products = catalog.OpenProducts(main);
                Action<string> logIn = password => Ui.Answer(form => { ((LogIn)form).txtScreenName.Text = manager; ((LogIn)form).txtPassword.Text = password; form.DialogResult = DialogResult.OK; });
                Ui.Answer(DialogResult.OK);
                logIn("wrong");
                Ui.Answer(DialogResult.OK);
                Ui.Call(products, "btnDelete_Click");
                Assert.Equal(1L, Convert.ToInt64(Data.Scalar(Data.Main, "SELECT COUNT(*) FROM usrCustomerProducts WHERE ID = @id", "@id", catalog.ProductID)));

                Ui.Answer(DialogResult.OK);
                logIn("boss");
                Ui.Answer(DialogResult.OK);
                Ui.Call(products, "btnDelete_Click");
                Assert.Equal(0, ((DataView)Ui.Get<DataGridView>(products, "dgvCustProducts").DataSource).Count);
            });
            Assert.Equal(new[] { "Are you sure you want to delete this product from the customer?\nThis is permenant and can not be undone!",
                "Manager authentication failed. The product was not deleted.",
                "Are you sure you want to delete this product from the customer?\nThis is permenant and can not be undone!",
                "Customer Product Deleted Successfully" }, Ui.Messages.ToArray());
            Assert.Equal(0L, Convert.ToInt64(Data.Scalar(Data.Main, "SELECT COUNT(*) FROM usrCustomerProducts WHERE ID = @id", "@id", catalog.ProductID)));
            Assert.Equal(0L, Convert.ToInt64(Data.Scalar(Data.Main, "SELECT COUNT(*) FROM usrCustomerProductModules WHERE CustomerProductID = @id", "@id", catalog.ProductID)));
        }

        [Fact]
        public void ItemDetailsShowsTheItemAndSavesEditedAndAddedRows()
        {
            Catalog catalog = new Catalog();
            int link = Data.Insert(Data.Main, "usrItemModuleLinks", "ItemID", catalog.ItemID, "ModuleItemID", catalog.ModuleItemA, "Price", 10.0, "RenewalPrice", 2.0);
            int download = Data.Insert(Data.Main, "usrProductDownloads", "ExID", catalog.ItemID, "IsCurrentProduct", false, "FileName", "old.exe", "ProductVersion", 1.0, "ProductYear", 2025, "DownloadOrder", 1);
            Ui.Run(() =>
            {
                frmMain main = Ui.MainWindow();
                Ui.MenuEntry(main, "menuItem10", catalog.ItemID);
                ItemDetailsFrm details = Ui.Child<ItemDetailsFrm>(main);
                Assert.Equal("IT" + catalog.Code, Ui.Get<TextBox>(details, "txtItem").Text);
                DataGridView links = Ui.Get<DataGridView>(details, "dgAvailableModules");
                Assert.Equal("10", links["dgPrice", 0].Value);
                links["dgPrice", 0].Value = "12.5";
                ((DataView)links.DataSource).Table.Rows.Add("", catalog.ModuleItemB.ToString(), "3", "1");
                DataGridView downloads = Ui.Get<DataGridView>(details, "dgProductDownload");
                Assert.Equal("old.exe", downloads["dgFileName", 0].Value);
                downloads["dgProductYear", 0].Value = "2027";
                ((DataView)downloads.DataSource).Table.Rows.Add("true", "Setup", "setup.exe", "2.5", "2026", "2", catalog.ModuleItemA.ToString(), null, null, "");
                Ui.Call(details, "btnSave_Click");
            });
            Assert.Equal(12.5, Data.Scalar(Data.Main, "SELECT Price FROM usrItemModuleLinks WHERE ID = @id", "@id", link));
            Assert.Equal(3.0, Data.Scalar(Data.Main, "SELECT Price FROM usrItemModuleLinks WHERE ItemID = @i AND ModuleItemID = @m", "@i", catalog.ItemID, "@m", catalog.ModuleItemB));
            DataTable stored = Data.Rows(Data.Main, "SELECT * FROM usrProductDownloads WHERE ExID = @i ORDER BY ID", "@i", catalog.ItemID);
            Assert.Equal(2027, stored.Rows[0]["ProductYear"]);
            Assert.Equal("setup.exe", stored.Rows[1]["FileName"]);
            Assert.Equal(catalog.ModuleItemA, stored.Rows[1]["CountryCondition"]);
            Assert.Equal(true, stored.Rows[1]["IsCurrentProduct"]);
        }
    }
}
