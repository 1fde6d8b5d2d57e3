/*
 * Holds database connection details for several servers and returns connection strings through
 * instance getters. The LP and master strings are fixed literals, while the main, CRM and KB
 * strings are read from application settings. It also defines a small enum of field kinds.
 */
using System;
using VeldeRex.Properties;
namespace VeldeRex
{
    public class Globals
    {
        public const String Server = "OFFICE-SERVER\\TORDEZO";
        public const String DataSource = "Tordezo";
        public const String Password = "<DB_PASSWORD>";
        /// <summary>
        /// None of the getters below read these server, catalog and password constants; the KB and
        /// CRM strings come from settings instead.
        /// </summary>
        public const String KB_Server = "203.0.113.10";
        public const String KB_DataSource = "dorratec_support";
        public const String KB_Password = "<KB_PASSWORD>";
        public const String LP_Server = "203.0.113.20,21433";
        public const String LP_DataSource = "LPWEB";
        public const String LP_Password = "<LP_PASSWORD>";
        public const String CRM_Server = "OFFICE-SERVER\\TORDEZO";
        public const String CRM_DataSource = "OBTANIA";
        public const String CRM_Password = "<DB_PASSWORD>";
        /// <summary>
        /// Written out in full rather than built from the LP_ constants, so editing LP_Server or
        /// LP_Password leaves this string unchanged.
        /// </summary>
        public const String LP_connectionString = "packet size=4096;user id=sa;data source=203.0.113.20,21433;persist security info=True;initial catalog=LPWEB;password=<LP_PASSWORD>";
        public const String masterConnectionString = " packet size=4096;user id=websiteuser;data source=OFFICE-SERVER\\TORDEZO;persist security info=True;initial catalog=master;password=<DB_PASSWORD>";
        /// <summary>
        /// These are static rather than const, so they take their Settings.Default values when the
        /// type initializes. They stay fixed unless something reassigns them.
        /// </summary>
        public static String connectionString = Settings.Default.DynacomConn;
        public static String CRM_connectionString = Settings.Default.CRMConn;
        public static String KB_connectionString = Settings.Default.KBConn;

        /// <summary>
        /// Each getter returns a shared static value, so every Globals instance sees the same
        /// string.
        /// </summary>
        public string getConnectionString()
        {
            return connectionString;
        }

        public string getKBConnectionString()
        {
            return KB_connectionString;
        }

        public string getLPConnectionString()
        {
            return LP_connectionString;
        }
        public string getCRMConnectionString()
        {
            return CRM_connectionString;
        }

        public string getMasterConnectionString()
        {
            return masterConnectionString;
        }
    }

    /// <summary>
    /// Members keep their declared order, so EMAIL is 0 and NADIALOG is 4.
    /// </summary>
    public enum VisibleFields
    {
        EMAIL,
        ARTICLE,
        PRODUCT,
        CUSTOMER,
        NADIALOG
    }
}
