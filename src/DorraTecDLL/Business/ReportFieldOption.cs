/*
 * Holds an option's ID and text exactly as the constructor received them; with no setters, neither
 * can change afterwards.
 */
namespace DorraTecDLL.Business
{
    /// <summary>
    /// One answer a report field offers.
    /// </summary>
    public class ReportFieldOption
    {
        private int _id;
        private string _option;

        public ReportFieldOption(int id, string option)
        {
            _id = id;
            _option = option;
        }

        public int getID() { return _id; }
        public string getOption() { return _option; }
    }
}
