using System;
using System.Data;
using System.Data.SqlClient;

namespace DorraTecDLL.Data
{
    /// <summary>
    /// What every data manager shares. A connection handed in may be open or closed: a closed one
    /// is opened for the call and closed again, an open one is left open.
    /// </summary>
    public abstract class DataManager
    {
        /// <summary>
        /// Opens a closed connection; true tells the caller to close it again.
        /// </summary>
        protected static bool OpenConnection(SqlConnection conn)
        {
            if (conn.State == ConnectionState.Open) return false;
            conn.Open();
            return true;
        }

        /// <summary>
        /// Builds a command from the SQL and its parameters given as name, value pairs; a null
        /// value is sent as NULL.
        /// </summary>
        protected static SqlCommand CreateCommand(SqlConnection conn, string sql, params object[] parameters)
        {
            SqlCommand command = new SqlCommand(sql, conn);
            for (int i = 0; i < parameters.Length; i += 2)
            {
                command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1] ?? DBNull.Value);
            }
            return command;
        }

        /// <summary>
        /// Runs an INSERT and returns the ID the database gave the new row.
        /// </summary>
        protected static int InsertAndGetID(SqlCommand command)
        {
            command.CommandText += "; SELECT CAST(SCOPE_IDENTITY() AS int)";
            return Convert.ToInt32(command.ExecuteScalar());
        }

        protected static string GetText(SqlDataReader reader, int column)
        {
            return reader.IsDBNull(column) ? "" : reader.GetValue(column).ToString();
        }

        protected static int GetInt(SqlDataReader reader, int column, int nullValue)
        {
            return reader.IsDBNull(column) ? nullValue : Convert.ToInt32(reader.GetValue(column));
        }
    }
}
