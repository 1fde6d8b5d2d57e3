/*
 * Holds a report's ID, name and field list, fixed at construction; the parameterless form gives ID
 * -1, an empty name and an empty field list.
 */
using DorraTecDLL.Business.Lists;

namespace DorraTecDLL.Business
{
    /// <summary>
    /// A phone questionnaire and its fields.
    /// </summary>
    public class CustomReport
    {
        private int _id;
        private string _reportName;
        private ReportFields _fields;

        public CustomReport() : this(-1, "", new ReportFields())
        {
        }

        public CustomReport(int id, string reportName, ReportFields fields)
        {
            _id = id;
            _reportName = reportName;
            // The given list object itself is kept, so later adds to it show through getFields.
            _fields = fields;
        }

        public int getID() { return _id; }
        public string getReportName() { return _reportName; }
        public ReportFields getFields() { return _fields; }
    }
}
