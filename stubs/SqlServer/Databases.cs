// Part of the SQL Server stand-in: creates the SQLite files from the schema scripts and opens a
// session's connection with every database attached.
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class Databases
    {
        public static void Create(string file, string schema)
        {
            if (File.Exists(file)) return;
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
            {
                connection.Open();
                string ddl = Regex.Replace(File.ReadAllText(schema), @"\b\w+\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)(\s+NOT\s+NULL)?\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
                Execute(connection, "PRAGMA journal_mode=WAL");
                Execute(connection, ddl);
            }
        }

        /// <summary>
        /// An in-memory main database with the session's own database attached first, so that
        /// unqualified names resolve there, then the others; sysobjects and syscolumns list the
        /// own database's tables and their columns in order.
        /// </summary>
        public static SqliteConnection Open(string dataDir, string[] databases, string own)
        {
            SqliteConnection connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            Execute(connection, "PRAGMA busy_timeout=30000");
            foreach (string database in databases.OrderBy(d => string.Equals(d, own, StringComparison.OrdinalIgnoreCase) ? 0 : 1))
            {
                Execute(connection, "ATTACH DATABASE '" + Path.Combine(dataDir, database + ".sqlite").Replace("'", "''") + "' AS " + database);
            }
            Execute(connection, "CREATE TEMP VIEW sysobjects AS SELECT rowid AS id, name FROM " + own + ".sqlite_master WHERE type = 'table'");
            Execute(connection, "CREATE TEMP VIEW syscolumns AS SELECT m.rowid AS id, p.name AS name FROM " + own + ".sqlite_master m, pragma_table_info(m.name, '" + own + "') p WHERE m.type = 'table' ORDER BY m.rowid, p.cid");
            return connection;
        }

        private static void Execute(SqliteConnection connection, string sql)
        {
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                command.ExecuteNonQuery();
            }
        }
    }
}
