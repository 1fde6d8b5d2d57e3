/*
 * Plain holder for one module row of a customer's product: a getter and setter per field, with
 * nothing checked or derived.
 */
namespace DorraTecDLL.Business
{
    /// <summary>
    /// A module of a customer's product (usrCustomerProductModules row) with its activation key.
    /// </summary>
    public class CustomerItemModule
    {
        private int _id;
        private int _customerProductID;
        private int _moduleItemID;
        /// <summary>
        /// Not set by the constructor, so a new module starts as not a demo (false).
        /// </summary>
        private bool _isDemo;
        private string _activationKey;
        private string _lpValue;
        private int _exID;

        public CustomerItemModule()
        {
            _id = -1;
            // Like _id, the linked IDs start at -1, so a module whose links were never set can be
            // told from one with real IDs.
            _customerProductID = -1;
            _moduleItemID = -1;
            // Key and LP value start empty rather than null, so their getters always return a
            // string until a setter is given null.
            _activationKey = "";
            _lpValue = "";
            _exID = -1;
        }

        /// <summary>
        /// -1 until the module is stored.
        /// </summary>
        public int getID() { return _id; }
        public void setID(int id) { _id = id; }
        public int getCustomerProductID() { return _customerProductID; }
        public void setCustomerProductID(int customerProductID) { _customerProductID = customerProductID; }
        public int getModuleItemID() { return _moduleItemID; }
        public void setModuleItemID(int moduleItemID) { _moduleItemID = moduleItemID; }
        public bool getIsDemo() { return _isDemo; }
        public void setIsDemo(bool isDemo) { _isDemo = isDemo; }
        public string getActivationKey() { return _activationKey; }
        public void setActivationKey(string activationKey) { _activationKey = activationKey; }
        public string getLPValue() { return _lpValue; }
        public void setLPValue(string lpValue) { _lpValue = lpValue; }
        public int getExID() { return _exID; }
        public void setExID(int exID) { _exID = exID; }
    }
}
