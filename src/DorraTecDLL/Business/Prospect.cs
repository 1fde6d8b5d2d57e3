namespace DorraTecDLL.Business
{
    /// <summary>
    /// A prospect (Prospect row), found by its InProspectID.
    /// </summary>
    public class Prospect
    {
        private string _inProspectID;
        private string _name;

        public Prospect(string inProspectID)
        {
            _inProspectID = inProspectID;
            _name = "";
        }

        public string getInProspectID() { return _inProspectID; }
        public string getName() { return _name; }
        public void setName(string name) { _name = name; }
    }
}
