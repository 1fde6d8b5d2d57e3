using System.Data.SqlClient;
using DorraTecDLL.Business.Lists;
using DorraTecDLL.Data;

namespace DorraTecDLL.Business
{
    /// <summary>
    /// A customer (Cust row) with the products it owns.
    /// </summary>
    public class Customer
    {
        private int _inCustomerID;
        private string _customerID;
        private string _name;
        private string _contact;
        private string _email;
        private string _tel1;
        private int _checkedOutBy;
        private CustomerItems _customerItems;

        public Customer()
        {
            _inCustomerID = -1;
            _customerID = "";
            _name = "";
            _contact = "";
            _email = "";
            _tel1 = "";
            _checkedOutBy = -1;
            _customerItems = new CustomerItems();
        }

        /// <summary>
        /// Takes the customer code (CustID); CustomerDM.LoadCustomer fills in the rest.
        /// </summary>
        public Customer(string custID) : this()
        {
            _customerID = custID;
        }

        /// <summary>
        /// Takes the customer's InCustID, as a customer note's ExID holds it.
        /// </summary>
        public Customer(int inCustID) : this()
        {
            _inCustomerID = inCustID;
        }

        public int getInCustomerID() { return _inCustomerID; }
        public void setInCustomerID(int inCustomerID) { _inCustomerID = inCustomerID; }
        public string getCustomerID() { return _customerID; }
        public void setCustomerID(string customerID) { _customerID = customerID; }
        public string getName() { return _name; }
        public void setName(string name) { _name = name; }
        public string getContact() { return _contact; }
        public void setContact(string contact) { _contact = contact; }
        public string getEmail() { return _email; }
        public void setEmail(string email) { _email = email; }
        public string getTel1() { return _tel1; }
        public void setTel1(string tel1) { _tel1 = tel1; }

        /// <summary>
        /// The employee holding the customer; 0 or less means nobody.
        /// </summary>
        public int getCheckedOutBy() { return _checkedOutBy; }
        public void setCheckedOutBy(int employeeID) { _checkedOutBy = employeeID; }
        public CustomerItems getCustomerItems() { return _customerItems; }
        public void setCustomerItems(CustomerItems customerItems) { _customerItems = customerItems; }

        public void Save(SqlConnection conn)
        {
            new CustomerDM().SaveCustomer(this, conn);
        }
    }
}
