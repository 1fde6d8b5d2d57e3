namespace DorraTecDLL.Business
{
    /// <summary>
    /// A licensed module (usrModules row) and its code in the licensing project.
    /// </summary>
    public class Module
    {
        private int _id;
        private string _description;
        private string _lpModuleCode;

        public Module(int id, string description, string lpModuleCode)
        {
            _id = id;
            _description = description;
            _lpModuleCode = lpModuleCode;
        }

        public int getID() { return _id; }
        public string getDescription() { return _description; }
        public string getLPModuleCode() { return _lpModuleCode; }
    }
}
