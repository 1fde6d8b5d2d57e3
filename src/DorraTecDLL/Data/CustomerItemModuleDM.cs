/*
 * Reads and writes the module rows of one customer product in usrCustomerProductModules. Loading
 * builds a list of CustomerItemModule objects, ordered by ID, for a given CustomerItem. Saving
 * inserts or updates a single module, and CustomerItemDM calls it for each module after stamping
 * the parent's ID. Both methods close the connection only if they opened it themselves.
 */
using System.Data.SqlClient;
using DorraTecDLL.Business;
using DorraTecDLL.Business.Lists;

namespace DorraTecDLL.Data
{
    public class CustomerItemModuleDM : DataManager
    {
        /// <summary>
        /// Gives an empty list, not null, when the product has no modules. Each module takes its
        /// CustomerProductID from the item rather than from the row.
        /// </summary>
        public CustomerItemModules LoadCustomerItemModulesByCustomerProduct(SqlConnection conn, CustomerItem item)
        {
            bool opened = OpenConnection(conn);
            try
            {
                CustomerItemModules modules = new CustomerItemModules();
                SqlCommand command = CreateCommand(conn, "SELECT ID, ModuleItemID, IsDemo, ActivationKey, LPValue, ExID FROM usrCustomerProductModules WHERE CustomerProductID = @CustomerProductID ORDER BY ID",
                    "@CustomerProductID", item.getID());
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        CustomerItemModule module = new CustomerItemModule();
                        module.setID(reader.GetInt32(0));
                        module.setCustomerProductID(item.getID());
                        module.setModuleItemID(GetInt(reader, 1, -1));
                        // A NULL IsDemo reads as false; the && keeps GetBoolean from being called
                        // on a NULL column, where it would throw.
                        module.setIsDemo(!reader.IsDBNull(2) && reader.GetBoolean(2));
                        module.setActivationKey(GetText(reader, 3));
                        module.setLPValue(GetText(reader, 4));
                        // A NULL ExID becomes -1.
                        module.setExID(GetInt(reader, 5, -1));
                        modules.add(module);
                    }
                }
                return modules;
            }
            finally
            {
                if (opened) conn.Close();
            }
        }

        /// <summary>
        /// Inserts a new module (ID -1) and takes its ID, or updates a stored one.
        /// </summary>
        public void SaveCustomerItemModule(CustomerItemModule module, SqlConnection conn)
        {
            bool opened = OpenConnection(conn);
            try
            {
                // Every parameter is bound up front; the INSERT ignores @ID, and the branch below
                // only picks the command text.
                SqlCommand command = CreateCommand(conn, "",
                    "@CustomerProductID", module.getCustomerProductID(), "@ModuleItemID", module.getModuleItemID(),
                    "@IsDemo", module.getIsDemo(), "@ActivationKey", module.getActivationKey(), "@ExID", module.getExID(),
                    "@ID", module.getID());
                if (module.getID() == -1)
                {
                    command.CommandText = "INSERT INTO usrCustomerProductModules (CustomerProductID, ModuleItemID, IsDemo, ActivationKey, ExID) VALUES (@CustomerProductID, @ModuleItemID, @IsDemo, @ActivationKey, @ExID)";
                    // The new key replaces -1, so saving the same object again takes the UPDATE
                    // path instead of inserting a second row.
                    module.setID(InsertAndGetID(command));
                }
                else
                {
                    // The UPDATE rewrites CustomerProductID as well, so changing that value on a
                    // stored module moves it to another product.
                    command.CommandText = "UPDATE usrCustomerProductModules SET CustomerProductID = @CustomerProductID, ModuleItemID = @ModuleItemID, IsDemo = @IsDemo, ActivationKey = @ActivationKey, ExID = @ExID WHERE ID = @ID";
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                if (opened) conn.Close();
            }
        }
    }
}
