using System;
using System.Data.SqlClient;
using DorraTecDLL.Business.Lists;
using DorraTecDLL.Data;

namespace DorraTecDLL.Business
{
    /// <summary>
    /// A product owned by a customer (usrCustomerProducts row) with its modules.
    /// </summary>
    public class CustomerItem
    {
        private int _id;
        private int _productID;
        private DateTime _expiryDate;
        private string _serialNumber;
        private int _exID;
        private CustomerItemModules _modules;

        public CustomerItem()
        {
            _id = -1;
            _productID = -1;
            _expiryDate = DateTime.Today;
            _serialNumber = "";
            _exID = -1;
            _modules = new CustomerItemModules();
        }

        /// <summary>
        /// -1 until the item is stored.
        /// </summary>
        public int getID() { return _id; }
        public void setID(int id) { _id = id; }
        public int getProductID() { return _productID; }
        public void setProductID(int productID) { _productID = productID; }
        public DateTime getExpiryDate() { return _expiryDate; }
        public void setExpiryDate(DateTime expiryDate) { _expiryDate = expiryDate; }
        public string getSerialNumber() { return _serialNumber; }
        public void setSerialNumber(string serialNumber) { _serialNumber = serialNumber; }

        /// <summary>
        /// The owning customer's InCustID.
        /// </summary>
        public int getExID() { return _exID; }
        public void setExID(int exID) { _exID = exID; }
        public CustomerItemModules getCustomerItemModules() { return _modules; }
        public void setCustomerItemModules(CustomerItemModules modules) { _modules = modules; }

        public void addCustomerItemModule(CustomerItemModule module)
        {
            _modules.add(module);
        }

        /// <summary>
        /// Stores the item, then its modules under the item's (possibly new) ID.
        /// </summary>
        public void Save(SqlConnection conn)
        {
            new CustomerItemDM().SaveCustomerItem(this, conn);
        }
    }
}
