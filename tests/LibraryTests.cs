/*
 * Checks library rules the screens depend on, each against the Crm or Main database through the
 * Data helper. A data manager must leave a connection in the state it came in. Saving a
 * CustomerItem must insert it and its modules, then update them. The lists must refuse an unknown
 * ID and give note types in name order. A note form must open a note whose ExID is no customer
 * code.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DorraTecDLL.Business;
using DorraTecDLL.Business.Lists;
using DorraTecDLL.Data;
using Xunit;

namespace VeldeRex.Tests
{
    /// <summary>
    /// The library's rules that the screens rely on.
    /// </summary>
    public class LibraryTests
    {
        [Fact]
        public void AConnectionHandedInIsLeftOpenOrClosedAsItCame()
        {
            // Never opened here, so still being Closed after LoadNoteTypes shows the loader closes
            // any connection it opened itself.
            SqlConnection closed = new SqlConnection(Data.Crm);
            new NoteTypeDM().LoadNoteTypes(closed);
            Assert.Equal(ConnectionState.Closed, closed.State);
            using (SqlConnection open = new SqlConnection(Data.Crm))
            {
                open.Open();
                new NoteTypeDM().LoadNoteTypes(open);
                Assert.Equal(ConnectionState.Open, open.State);
            }
        }

        [Fact]
        public void SavingANewProductInsertsItAndItsModulesUnderItsNewIDAndSavingAgainUpdates()
        {
            Catalog catalog = new Catalog();
            CustomerItem item = new CustomerItem();
            item.setExID(catalog.InCustID);
            item.setProductID(catalog.ItemID);
            item.setSerialNumber("NEW");
            CustomerItemModule module = new CustomerItemModule();
            module.setModuleItemID(catalog.ModuleItemB);
            module.setActivationKey("K1");
            item.addCustomerItemModule(module);
            // Both IDs are -1 until the save, as the NotEqual checks assume; the module row must
            // get the item's new ID as its CustomerProductID.
            item.Save(new SqlConnection(Data.Main));
            Assert.NotEqual(-1, item.getID());
            Assert.NotEqual(-1, module.getID());
            Assert.Equal(item.getID(), Data.Scalar(Data.Main, "SELECT CustomerProductID FROM usrCustomerProductModules WHERE ID = @id", "@id", module.getID()));

            int id = item.getID();
            item.setSerialNumber("CHANGED");
            module.setActivationKey("K2");
            // With the IDs now set, this second Save must update rather than insert: the ID stays,
            // and the query finds exactly one row carrying the new serial.
            item.Save(new SqlConnection(Data.Main));
            Assert.Equal(id, item.getID());
            DataTable products = Data.Rows(Data.Main, "SELECT SerialNumber FROM usrCustomerProducts WHERE ExID = @e AND ID = @id", "@e", catalog.InCustID, "@id", id);
            Assert.Equal("CHANGED", products.Rows.Cast<DataRow>().Single()[0]);
            Assert.Equal("K2", Data.Scalar(Data.Main, "SELECT ActivationKey FROM usrCustomerProductModules WHERE CustomerProductID = @id", "@id", id));
        }

        [Fact]
        public void ListsRefuseUnknownProductsAndGiveNoteTypesByNameOrNullOutside()
        {
            CustomerItems items = new CustomerItems();
            // The new list is empty, so lookup of any ID throws rather than returning null.
            Assert.Throws<CustomerItemDoesNotExistException>(() => items.getitemByID(42));

            NoteTypes types = new NoteTypeDM().LoadNoteTypes(new SqlConnection(Data.Crm));
            // The loaded order must match the table sorted by Name, compared ID by ID.
            Assert.Equal(Data.Rows(Data.Crm, "SELECT ID FROM usrNoteTypes ORDER BY Name").Rows.Cast<DataRow>().Select(r => (int)r[0]).ToArray(),
                Enumerable.Range(0, types.Length()).Select(i => types.GetNoteTypeByIndex(i).GetID()).ToArray());
            // An index one past the end, or below zero, gives null instead of throwing.
            Assert.Null(types.GetNoteTypeByIndex(types.Length()));
            Assert.Null(types.GetNoteTypeByIndex(-1));
        }

        [Fact]
        public void ACustomerNoteOpensThoughItsExIDIsNoCustomerCode()
        {
            // NoteStatus 1 is expected to show as Closed in the status combo.
            int noteID = Data.Insert(Data.Crm, "usrCustomerNotes", "ExID", "987654", "NoteSubject", "Old", "Note", "History", "NoteStatus", 1, "NotePriority", 0);
            string history = null, status = null;
            // The form is built inside Ui.Run and its texts are copied to locals, which are
            // asserted after it returns.
            Ui.Run(() =>
            {
                NoteFrm review = new NoteFrm(true, new Customer());
                review.SetNoteID(noteID);
                history = Ui.Get<TextBox>(review, "txtHistory").Text;
                status = Ui.Get<ComboBox>(review, "cmbStatus").Text;
            });
            Assert.Equal("History", history);
            Assert.Equal("Closed", status);
        }
    }
}
