/*
 * Builds one isolated set of rows for a test: an item, two modules with one module item each, a
 * customer, that customer's product of the item, and a product module for module A holding the key
 * OLD-KEY. Every code and name carries the same random Code, so catalogs made by different tests
 * never collide. OpenProducts then makes that customer current in a running main window and
 * returns the opened products form.
 */
using System;
using System.Windows.Forms;
using DorraTecDLL.Business;
using DorraTecDLL.Data;

namespace VeldeRex.Tests
{
    /// <summary>
    /// A product item with two licensed modules, and a customer who owns it.
    /// </summary>
    public class Catalog
    {
        /// <summary>
        /// Eight hex characters from a fresh GUID with no prefix, shared by all the rows below so
        /// one catalog's codes differ from another's.
        /// </summary>
        public string Code = Data.Unique("");
        public int ItemID, ModuleA, ModuleB, ModuleItemA, ModuleItemB, InCustID, ProductID, ProductModuleA;
        public string CustID;

        public Catalog(string email = "")
        {
            ItemID = Data.Insert(Data.Main, "Item", "ItemID", "IT" + Code, "Descr1", "Payroll " + Code, "LPMainModuleCode", "MAIN" + Code, "LPProjectFileName", "Payroll" + Code + ".xml");
            ModuleA = Data.Insert(Data.Main, "usrModules", "Description", "Module A", "LPModuleCode", "MA" + Code);
            ModuleB = Data.Insert(Data.Main, "usrModules", "Description", "Module B", "LPModuleCode", "MB" + Code);
            ModuleItemA = Data.Insert(Data.Main, "usrModuleItems", "ExID", ModuleA, "Description", "Module A " + Code);
            ModuleItemB = Data.Insert(Data.Main, "usrModuleItems", "ExID", ModuleB, "Description", "Module B " + Code);
            CustID = "C" + Code;
            InCustID = Data.Customer(CustID, "Customer " + Code, "Email", email, "Area", "Area" + Code, "Cntry", "Country" + Code);
            ProductID = Data.Insert(Data.Main, "usrCustomerProducts", "ExID", InCustID, "ProductID", ItemID, "ExpiryDate", new DateTime(2026, 3, 7), "SerialNumber", "SER" + Code);
            // Only module A is attached here, with a non-empty key, so a test can tell a newly
            // made key from OLD-KEY; module B stays free for tests to attach.
            ProductModuleA = Data.Insert(Data.Main, "usrCustomerProductModules", "CustomerProductID", ProductID, "ModuleItemID", ModuleItemA, "IsDemo", false, "ActivationKey", "OLD-KEY", "ExID", InCustID);
        }

        /// <summary>
        /// Makes the customer current and opens Customers > Products, its product's modules shown.
        /// </summary>
        public CustomerProducts OpenProducts(frmMain main)
        {
            main.setCurrentCustomer(new CustomerDM().LoadCustomer(new Customer(CustID), main.sqlConnMain));
            Ui.Menu(main, "menuItem4");
            return Ui.Child<CustomerProducts>(main);
        }
    }
}
