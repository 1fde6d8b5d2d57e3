using System;
using System.Configuration;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace VeldeRex.Tests
{
    /// <summary>
    /// The rows a test writes for itself, and what it reads back, in the program's databases.
    /// </summary>
    public static class Data
    {
        /// <summary>
        /// The test host reads its own copy of App.config, which the program's Settings class
        /// does not find under Mono; the connections are taken from it as Globals allows.
        /// </summary>
        static Data()
        {
            Globals.connectionString = ConfigurationManager.ConnectionStrings["VeldeRex.Properties.Settings.DynacomConn"].ConnectionString;
            Globals.CRM_connectionString = ConfigurationManager.ConnectionStrings["VeldeRex.Properties.Settings.CRMConn"].ConnectionString;
            Globals.KB_connectionString = ConfigurationManager.ConnectionStrings["VeldeRex.Properties.Settings.KBConn"].ConnectionString;
        }

        public static string Main { get { return Globals.connectionString; } }
        public static string Crm { get { return Globals.CRM_connectionString; } }

        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private static SqlCommand Command(SqlConnection connection, string sql, object[] parameters)
        {
            SqlCommand command = new SqlCommand(sql, connection);
            for (int i = 0; i < parameters.Length; i += 2)
            {
                command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1] ?? DBNull.Value);
            }
            return command;
        }

        /// <summary>
        /// Inserts a row from column, value pairs and returns its new ID.
        /// </summary>
        public static int Insert(string database, string table, params object[] columnsAndValues)
        {
            string[] columns = Enumerable.Range(0, columnsAndValues.Length / 2).Select(i => (string)columnsAndValues[i * 2]).ToArray();
            object[] parameters = Enumerable.Range(0, columns.Length).SelectMany(i => new object[] { "@p" + i, columnsAndValues[i * 2 + 1] }).ToArray();
            string sql = "INSERT INTO " + table + " (" + string.Join(", ", columns) + ") VALUES ("
                + string.Join(", ", Enumerable.Range(0, columns.Length).Select(i => "@p" + i)) + "); SELECT CAST(SCOPE_IDENTITY() AS int)";
            using (SqlConnection connection = new SqlConnection(database))
            {
                connection.Open();
                return Convert.ToInt32(Command(connection, sql, parameters).ExecuteScalar());
            }
        }

        public static object Scalar(string database, string sql, params object[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(database))
            {
                connection.Open();
                return Command(connection, sql, parameters).ExecuteScalar();
            }
        }

        public static DataTable Rows(string database, string sql, params object[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(database))
            {
                DataTable table = new DataTable();
                new SqlDataAdapter(Command(connection, sql, parameters)).Fill(table);
                return table;
            }
        }

        /// <summary>
        /// A customer with its user type, returning its InCustID.
        /// </summary>
        public static int Customer(string custID, string name, params object[] moreColumns)
        {
            object[] defaults = { "Contact", "Contact " + name, "usrUserTypeID", 1, "CustInactive", false };
            for (int i = 0; i < defaults.Length; i += 2)
            {
                if (!moreColumns.Contains(defaults[i])) moreColumns = moreColumns.Concat(new[] { defaults[i], defaults[i + 1] }).ToArray();
            }
            return Insert(Main, "Cust", new object[] { "CustID", custID, "Name", name }.Concat(moreColumns).ToArray());
        }

        /// <summary>
        /// A unique text with no digits, for names that a search matches by version number.
        /// </summary>
        public static string Letters()
        {
            return new string(Unique("").Select(c => char.IsDigit(c) ? (char)('g' + (c - '0')) : c).ToArray());
        }

        /// <summary>
        /// Runs SQL on the knowledge base; an INSERT returns the new row's ID.
        /// </summary>
        public static int Kb(string sql, params object[] values)
        {
            using (OdbcConnection connection = new OdbcConnection(Globals.KB_connectionString))
            {
                connection.Open();
                OdbcCommand command = new OdbcCommand(sql, connection);
                foreach (object value in values) command.Parameters.AddWithValue("?", value ?? DBNull.Value);
                command.ExecuteNonQuery();
                return Convert.ToInt32(new OdbcCommand("SELECT LAST_INSERT_ID()", connection).ExecuteScalar());
            }
        }

        /// <summary>
        /// The mail the SMTP server received for this address, waiting for it a while; null when
        /// none came.
        /// </summary>
        public static string MailTo(string address, int seconds = 15)
        {
            string folder = Path.Combine(Root, "data", "mail", "new");
            for (int i = 0; i < seconds * 5; i++)
            {
                if (Directory.Exists(folder))
                {
                    foreach (string file in Directory.GetFiles(folder))
                    {
                        string mail = File.ReadAllText(file);
                        if (mail.Contains("To: " + address)) return mail;
                    }
                }
                System.Threading.Thread.Sleep(200);
            }
            return null;
        }

        /// <summary>
        /// The folder that holds the project's db/ and data/.
        /// </summary>
        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "db"))) dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }
    }
}
