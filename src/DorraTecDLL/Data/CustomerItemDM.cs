/*
 * Saves and deletes a customer's product rows in usrCustomerProducts together with the module rows
 * under them, which CustomerItemModuleDM writes. Saving works parent first: the product row is
 * inserted or updated so its ID is known, then each module is stamped with that ID and saved on
 * the same connection, which stays open across the nested calls. Deleting goes the other way and
 * removes modules before the product.
 */
using System.Data.SqlClient;
using DorraTecDLL.Business;

namespace DorraTecDLL.Data
{
    public class CustomerItemDM : DataManager
    {
        /// <summary>
        /// Inserts a new item (ID -1) and takes its ID, or updates a stored one; then stores its
        /// modules under that ID.
        /// </summary>
        public void SaveCustomerItem(CustomerItem item, SqlConnection conn)
        {
            bool opened = OpenConnection(conn);
            try
            {
                // The command is built with empty text and every parameter; the INSERT or UPDATE
                // text is chosen afterwards, and the INSERT simply leaves @ID unused.
                SqlCommand command = CreateCommand(conn, "",
                    "@ExID", item.getExID(), "@ProductID", item.getProductID(), "@ExpiryDate", item.getExpiryDate(),
                    "@SerialNumber", item.getSerialNumber(), "@ID", item.getID());
                if (item.getID() == -1)
                {
                    command.CommandText = "INSERT INTO usrCustomerProducts (ExID, ProductID, ExpiryDate, SerialNumber) VALUES (@ExID, @ProductID, @ExpiryDate, @SerialNumber)";
                    // InsertAndGetID appends a SCOPE_IDENTITY query, so after this line the item
                    // carries the new row's key, which the module loop needs.
                    item.setID(InsertAndGetID(command));
                }
                else
                {
                    command.CommandText = "UPDATE usrCustomerProducts SET ExID = @ExID, ProductID = @ProductID, ExpiryDate = @ExpiryDate, SerialNumber = @SerialNumber WHERE ID = @ID";
                    command.ExecuteNonQuery();
                }
                CustomerItemModuleDM moduleDM = new CustomerItemModuleDM();
                foreach (CustomerItemModule module in item.getCustomerItemModules())
                {
                    // Stamping each module with the item's ID is what attaches the modules of a
                    // just-inserted item, whose ID was -1 before.
                    module.setCustomerProductID(item.getID());
                    // The connection is open at this point, so the nested call leaves it open
                    // rather than closing it under this loop.
                    moduleDM.SaveCustomerItemModule(module, conn);
                }
            }
            finally
            {
                if (opened) conn.Close();
            }
        }

        /// <summary>
        /// Deletes the item with its modules; false when no item was deleted.
        /// </summary>
        public bool DeleteCustomerItem(CustomerItem item, SqlConnection conn)
        {
            bool opened = OpenConnection(conn);
            try
            {
                // Modules go first so that no module row is left pointing at a deleted product; an
                // item with no modules simply deletes zero rows here.
                CreateCommand(conn, "DELETE FROM usrCustomerProductModules WHERE CustomerProductID = @ID", "@ID", item.getID()).ExecuteNonQuery();
                // Only the product row count decides the result; the module rows deleted above do
                // not count.
                return CreateCommand(conn, "DELETE FROM usrCustomerProducts WHERE ID = @ID", "@ID", item.getID()).ExecuteNonQuery() > 0;
            }
            finally
            {
                if (opened) conn.Close();
            }
        }
    }
}
