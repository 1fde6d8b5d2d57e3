namespace DorraTecDLL.Business
{
    /// <summary>
    /// A member of staff who logs in (App_Users row).
    /// </summary>
    public class Employee
    {
        private int _employeeID;

        public Employee(int employeeID)
        {
            _employeeID = employeeID;
        }

        public int getEmployeeID() { return _employeeID; }
    }
}
