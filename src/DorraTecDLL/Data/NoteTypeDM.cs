/*
 * Loads every note type as an ID plus a flag saying whether its notes take a later execution time,
 * on a connection opened and closed only if needed.
 */
using System.Data.SqlClient;
using DorraTecDLL.Business;
using DorraTecDLL.Business.Lists;

namespace DorraTecDLL.Data
{
    public class NoteTypeDM : DataManager
    {
        /// <summary>
        /// All note types ordered by name, the order of the note form's type combo.
        /// </summary>
        public NoteTypes LoadNoteTypes(SqlConnection conn)
        {
            bool opened = OpenConnection(conn);
            try
            {
                NoteTypes noteTypes = new NoteTypes();
                // Name sets the order but is never read; a NULL LaterExecution reads as false.
                using (SqlDataReader reader = CreateCommand(conn, "SELECT ID, LaterExecution FROM usrNoteTypes ORDER BY Name").ExecuteReader())
                {
                    while (reader.Read())
                    {
                        noteTypes.add(new NoteType(reader.GetInt32(0), !reader.IsDBNull(1) && reader.GetBoolean(1)));
                    }
                }
                return noteTypes;
            }
            finally
            {
                if (opened) conn.Close();
            }
        }
    }
}
