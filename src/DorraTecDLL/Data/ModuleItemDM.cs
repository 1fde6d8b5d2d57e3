/*
 * Reads module items from usrModuleItems, either as a filtered list or as a single item by ID.
 * Each row becomes a ModuleItem built from its ID and ExID. A NULL ExID reads as -1 and a NULL
 * description as an empty string.
 */
using System.Data.SqlClient;
using DorraTecDLL.Business;
using DorraTecDLL.Business.Lists;

namespace DorraTecDLL.Data
{
    public class ModuleItemDM : DataManager
    {
        /// <summary>
        /// Loads the module items whose description contains the filter ("" for all).
        /// </summary>
        public ModuleItems LoadModuleItems(SqlConnection conn, string filter)
        {
            bool opened = OpenConnection(conn);
            try
            {
                ModuleItems moduleItems = new ModuleItems();
                // Only the description is searched. An empty filter gives "%%", which leaves out
                // only rows whose description is NULL.
                SqlCommand command = CreateCommand(conn, "SELECT ID, ExID, Description FROM usrModuleItems WHERE Description LIKE @Filter ORDER BY ID",
                    "@Filter", "%" + filter + "%");
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ModuleItem moduleItem = new ModuleItem(reader.GetInt32(0), GetInt(reader, 1, -1));
                        moduleItem.setDescription(GetText(reader, 2));
                        moduleItems.add(moduleItem);
                    }
                }
                return moduleItems;
            }
            finally
            {
                if (opened) conn.Close();
            }
        }

        /// <summary>
        /// Loads the module item with the given one's ID; an unknown ID gives the object back.
        /// </summary>
        public ModuleItem LoadModuleItemByID(ModuleItem moduleItem, SqlConnection conn)
        {
            bool opened = OpenConnection(conn);
            try
            {
                // The lookup uses only the given object's ID; its other fields are ignored.
                SqlCommand command = CreateCommand(conn, "SELECT ID, ExID, Description FROM usrModuleItems WHERE ID = @ID", "@ID", moduleItem.getID());
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // When nothing matches, the caller's own object comes back, so the result is
                    // never null.
                    if (!reader.Read()) return moduleItem;
                    // A match yields a new object instead of filling the one passed in, so callers
                    // must use the return value.
                    ModuleItem loaded = new ModuleItem(reader.GetInt32(0), GetInt(reader, 1, -1));
                    loaded.setDescription(GetText(reader, 2));
                    return loaded;
                }
            }
            finally
            {
                if (opened) conn.Close();
            }
        }
    }
}
