/*
 * Tests making activation keys for a customer's product modules. TwoModuleProduct extends a
 * Catalog by setting the product's serial and attaching module B with an empty key. The modules
 * grid then has module A with OLD-KEY in row 0 and module B in row 1. Each test ticks modules in
 * Customers > Products or in the product details form and presses the key button. It checks the
 * keys in the grid and, after a save, in the reopened form and the database.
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
    public class KeyTests
    {
        private static Catalog TwoModuleProduct(string serial)
        {
            Catalog catalog = new Catalog();
            Data.Scalar(Data.Main, "UPDATE usrCustomerProducts SET SerialNumber = @s WHERE ID = @id", "@s", serial, "@id", catalog.ProductID);
            Data.Insert(Data.Main, "usrCustomerProductModules", "CustomerProductID", catalog.ProductID, "ModuleItemID", catalog.ModuleItemB, "IsDemo", false, "ActivationKey", "", "ExID", catalog.InCustID);
            return catalog;
        }

        [Fact]
        public void CreateKeysFillsEachTickedModuleAndAnEmptySerialAndSaveStoresThem()
        {
            // The empty serial is expected to be filled when keys are made.
            Catalog catalog = TwoModuleProduct("");
            string[] keys = null;
            string serial = null;
            Ui.Run(() =>
            {
                frmMain main = Ui.MainWindow();
                CustomerProducts products = catalog.OpenProducts(main);
                DataGridView modules = Ui.Get<DataGridView>(products, "dgModules");
                modules["CreateKey", 0].Value = true;
                modules["CreateKey", 1].Value = true;
                Ui.Call(products, "btnCreateKey_Click");
                Assert.Empty(Ui.Messages);
                // Making the keys is expected to clear the ticks.
                Assert.Equal(false, modules["CreateKey", 0].Value);
                Assert.Equal(false, modules["CreateKey", 1].Value);
                keys = new[] { (string)modules["dgActivationKey", 0].Value, (string)modules["dgActivationKey", 1].Value };
                serial = (string)Ui.Get<DataGridView>(products, "dgvCustProducts")["dgSerialNumber", 0].Value;
                Ui.Call(products, "btnSave_Click");
                products.Close();

                // Reopening the form shows whether Save stored both keys and the serial.
                products = catalog.OpenProducts(main);
                modules = Ui.Get<DataGridView>(products, "dgModules");
                Assert.Equal(keys, new[] { (string)modules["dgActivationKey", 0].Value, (string)modules["dgActivationKey", 1].Value });
                Assert.Equal(serial, Ui.Get<DataGridView>(products, "dgvCustProducts")["dgSerialNumber", 0].Value);
            });
            // The two keys and the serial must be non-empty, differ from OLD-KEY, and differ from
            // one another: three distinct values.
            Assert.Equal(3, keys.Concat(new[] { serial }).Where(k => k != "" && k != "OLD-KEY").Distinct().Count());
            // ORDER BY ID returns module A's row before module B's, matching grid rows 0 and 1.
            Assert.Equal(keys, Data.Rows(Data.Main, "SELECT ActivationKey FROM usrCustomerProductModules WHERE CustomerProductID = @p ORDER BY ID", "@p", catalog.ProductID)
                .Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray());
        }

        [Fact]
        public void ADemoModuleWithNoDemoLengthShowsTheErrorAndMakesNoKey()
        {
            Catalog catalog = TwoModuleProduct("SER-1");
            Ui.Run(() =>
            {
                frmMain main = Ui.MainWindow();
                CustomerProducts products = catalog.OpenProducts(main);
                DataGridView modules = Ui.Get<DataGridView>(products, "dgModules");
                modules["CreateKey", 1].Value = true;
                // Module B is marked as a demo, but the catalog sets no demo length on its
                // modules.
                modules["dgDemo", 1].Value = "True";
                Ui.Answer(DialogResult.OK);
                Ui.Call(products, "btnCreateKey_Click");
                Assert.Equal("", modules["dgActivationKey", 1].Value);
            });
            Assert.Contains("NullReferenceException", Assert.Single(Ui.Messages));
        }

        [Fact]
        public void ProductModulesShowsTheKeysAndGenerateKeysFillsBothTickedModules()
        {
            Catalog catalog = TwoModuleProduct("SER-1");
            Ui.Run(() =>
            {
                frmMain main = Ui.MainWindow();
                main.setCurrentCustomer(new CustomerDM().LoadCustomer(new Customer(catalog.CustID), main.sqlConnMain));
                Ui.MenuEntry(main, "menuItem5", catalog.ProductID);
                CustomerProductDetailsFRM details = Ui.Child<CustomerProductDetailsFRM>(main);
                DataGridView grid = Ui.Get<DataGridView>(details, "dataGridView1");
                // In this grid, column 0 is the tick box, column 3 the key and column 5 the module
                // code.
                Assert.Equal("OLD-KEY", grid[3, 0].Value);
                Assert.Equal("Module A " + catalog.Code, grid["dgModuleDescription", 0].FormattedValue);
                Assert.Equal("MA" + catalog.Code, grid[5, 0].Value);
                grid[0, 0].Value = true;
                grid[0, 1].Value = true;
                Ui.Call(details, "btnGenerateKeys_Click");
                Assert.Equal(false, grid[0, 0].Value);
                Assert.Equal(false, grid[0, 1].Value);
                // Row 0's old key is replaced and row 1's empty key is filled, with two different
                // keys.
                Assert.NotEqual("OLD-KEY", grid[3, 0].Value);
                Assert.NotEqual("", grid[3, 1].Value);
                Assert.NotEqual(grid[3, 0].Value, grid[3, 1].Value);
            });
        }
    }
}
