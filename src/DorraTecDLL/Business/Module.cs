namespace DorraTecDLL.Business
{
    /// <summary>
    /// A licensed module (usrModules row) and its code in the licensing project.
    /// </summary>
    public class Module
    {
        private int _id;
        private string _lpModuleCode;

        /// <summary>
        /// The description is given by the callers' form of the constructor; nothing reads it.
        /// </summary>
        public Module(int id, string description, string lpModuleCode)
        {
            _id = id;
            _lpModuleCode = lpModuleCode;
        }

        public int getID() { return _id; }
        public string getLPModuleCode() { return _lpModuleCode; }
    }
}
