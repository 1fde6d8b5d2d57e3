/*
 * Looks up employees in App_Users for sign-in and checks whether an employee belongs to a named
 * security group. Each method runs one scalar query on a connection it opens and closes only if it
 * was closed.
 */
using System;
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
                // ExecuteScalar gives null when no row matches; if several rows match, the first
                // row's ID is used.
                object id = CreateCommand(conn, "SELECT ID FROM App_Users WHERE ScreenName = @ScreenName AND Password = @Password",
                    "@ScreenName", screenName, "@Password", password).ExecuteScalar();
                // The unboxing cast requires the ID column to be an int type.
                return id == null ? null : new Employee((int)id);
            }
            finally
            {
                if (opened) conn.Close();
            }
        }

        /// <summary>
        /// Whether the employee belongs to the security group "Manager" (App_Users_Security_Groups).
        /// </summary>
        public bool IsManager(Employee employee, SqlConnection conn)
        {
            bool opened = OpenConnection(conn);
            try
            {
                // Counting rather than reading a row gives 0 for a non-member. The group name goes
                // in as a parameter and is compared under the database's collation.
                return Convert.ToInt32(CreateCommand(conn, "SELECT COUNT(*) FROM App_Users_Security_Groups ug INNER JOIN App_Security_Groups g ON g.ID = ug.ID_Security_Group WHERE ug.ID_User = @ID AND g.Name = @Group",
                    "@ID", employee.getEmployeeID(), "@Group", "Manager").ExecuteScalar()) > 0;
            }
            finally
            {
                if (opened) conn.Close();
            }
        }
    }
}
