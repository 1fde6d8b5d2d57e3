/*
 * Loads one usrModules row by ID; a connection that arrived closed is opened for the query and
 * closed again in finally.
 */
using System.Data.SqlClient;
using DorraTecDLL.Business;

namespace DorraTecDLL.Data
{
    public class ModuleDM : DataManager
    {
        /// <summary>
        /// Loads the module with the given one's ID; an unknown ID gives the object back.
        /// </summary>
        public Module LoadModuleByID(Module module, SqlConnection conn)
        {
            bool opened = OpenConnection(conn);
            try
            {
                SqlCommand command = CreateCommand(conn, "SELECT ID, Description, LPModuleCode FROM usrModules WHERE ID = @ID", "@ID", module.getID());
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // For an unknown ID, the caller's own object is returned rather than null.
                    if (!reader.Read()) return module;
                    // GetText turns a NULL Description or LPModuleCode into an empty string.
                    return new Module(reader.GetInt32(0), GetText(reader, 1), GetText(reader, 2));
                }
            }
            finally
            {
                if (opened) conn.Close();
            }
        }
    }
}
