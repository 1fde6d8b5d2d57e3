namespace DorraTecDLL.Business
{
    /// <summary>
    /// A sellable variant of a module (usrModuleItems row; ExID is the module's ID).
    /// </summary>
    public class ModuleItem
    {
        private int _id;
        private int _moduleID;
        private string _description;

        public ModuleItem(int id, int moduleID)
        {
            _id = id;
            _moduleID = moduleID;
            _description = "";
        }

        public int getID() { return _id; }
        public int getModuleID() { return _moduleID; }
        public string getDescription() { return _description; }
        public void setDescription(string description) { _description = description; }
    }
}
