/*
 * Fills in a prospect's name from the Prospect table by its InProspectID and hands the same object
 * back.
 */
using System.Data.SqlClient;
using DorraTecDLL.Business;

namespace DorraTecDLL.Data
{
    public class ProspectDM : DataManager
    {
        public Prospect LoadProspectByID(Prospect prospect, SqlConnection conn)
        {
            bool opened = OpenConnection(conn);
            try
            {
                object name = CreateCommand(conn, "SELECT Name FROM Prospect WHERE InProspectID = @InProspectID",
                    "@InProspectID", prospect.getInProspectID()).ExecuteScalar();
                // Only a missing row skips the setter. A row whose Name is NULL returns DBNull
                // rather than null, and its text is set instead.
                if (name != null) prospect.setName(name.ToString());
                return prospect;
            }
            finally
            {
                if (opened) conn.Close();
            }
        }
    }
}
