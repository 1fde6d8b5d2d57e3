using DorraTecDLL.Business.Lists;

namespace DorraTecDLL.Business
{
    /// <summary>
    /// A question of a report; with more than one option it is answered by picking one.
    /// </summary>
    public class ReportField
    {
        private int _id;
        private string _code;
        private string _name;
        private ReportFieldOptions _options;

        public ReportField(int id, string code, string name, ReportFieldOptions options)
        {
            _id = id;
            _code = code;
            _name = name;
            _options = options;
        }

        public int getID() { return _id; }
        public string getCode() { return _code; }
        public string getName() { return _name; }
        public ReportFieldOptions getOptions() { return _options; }
    }
}
