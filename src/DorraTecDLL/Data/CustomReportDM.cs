/*
 * Builds every custom report in three reads on one connection: options first, then fields, then
 * reports, so each level can attach the children gathered before it. Children are grouped in
 * dictionaries keyed by parent ID, and each reader is closed by its using block before the next
 * opens, so only one reader is open at a time. The connection is closed at the end only when
 * OpenConnection returned true.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DorraTecDLL.Business;
using DorraTecDLL.Business.Lists;

namespace DorraTecDLL.Data
{
    public class CustomReportDM : DataManager
    {
        /// <summary>
        /// Every custom report with its fields and their options, each in stored order.
        /// </summary>
        public List<CustomReport> LoadCustomReports(SqlConnection conn)
        {
            bool opened = OpenConnection(conn);
            try
            {
                Dictionary<int, ReportFieldOptions> options = new Dictionary<int, ReportFieldOptions>();
                using (SqlDataReader reader = CreateCommand(conn, "SELECT ID, FieldID, OptionText FROM usrReportFieldOptions ORDER BY ID").ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int fieldID = reader.GetInt32(1);
                        // The first option seen for a field creates its list; for example, rows
                        // (1, 7, "Yes") and (2, 7, "No") give field 7 two options in ID order.
                        if (!options.ContainsKey(fieldID)) options[fieldID] = new ReportFieldOptions();
                        options[fieldID].add(new ReportFieldOption(reader.GetInt32(0), GetText(reader, 2)));
                    }
                }
                Dictionary<int, ReportFields> fields = new Dictionary<int, ReportFields>();
                using (SqlDataReader reader = CreateCommand(conn, "SELECT ID, ReportID, Code, Name FROM usrReportFields ORDER BY ID").ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int fieldID = reader.GetInt32(0);
                        int reportID = reader.GetInt32(1);
                        if (!fields.ContainsKey(reportID)) fields[reportID] = new ReportFields();
                        fields[reportID].add(new ReportField(fieldID, GetText(reader, 2), GetText(reader, 3),
                            options.ContainsKey(fieldID) ? options[fieldID] : new ReportFieldOptions()));
                    }
                }
                List<CustomReport> reports = new List<CustomReport>();
                using (SqlDataReader reader = CreateCommand(conn, "SELECT ID, ReportName FROM usrCustomReports ORDER BY ID").ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int reportID = reader.GetInt32(0);
                        // A report with no field rows gets an empty ReportFields; field 7 with
                        // ReportID 3 lands under report 3 here, carrying its options.
                        reports.Add(new CustomReport(reportID, GetText(reader, 1), fields.ContainsKey(reportID) ? fields[reportID] : new ReportFields()));
                    }
                }
                return reports;
            }
            finally
            {
                // Runs on both return and exception, so a connection this method opened is not
                // left open.
                if (opened) conn.Close();
            }
        }
    }
}
