using System.Data.SqlClient;
using DorraTecDLL.Business;

namespace DorraTecDLL.Data
{
    public class EmployeeDM : DataManager
    {
        /// <summary>
        /// The employee with this screen name and password, or null when none matches.
        /// </summary>
        public Employee LoadEmployee(string screenName, string password, SqlConnection conn)
        {
            bool opened = OpenConnection(conn);
            try
            {
                object id = CreateCommand(conn, "SELECT ID FROM App_Users WHERE ScreenName = @ScreenName AND Password = @Password",
                    "@ScreenName", screenName, "@Password", password).ExecuteScalar();
                return id == null ? null : new Employee((int)id);
            }
            finally
            {
                if (opened) conn.Close();
            }
        }
    }
}
