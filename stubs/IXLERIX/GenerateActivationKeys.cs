// Stand-in for the licensing vendor's API IXLERIX.GenerateActivationKeys, which cannot be had
// here: the three members CustomerProducts calls. It writes the same two input files that
// CustomerProductDetailsFRM writes, runs the key generator in alg/ (stubs/AutoLicGenerator, itself
// a stand-in) and reads its result back.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace IXLERIX
{
    public class GenerateActivationKeys
    {
        private const string ConfigFile = "config-autogenerator.xml";
        private const string OrderFile = "lporder.xml";
        private string _projectFile = "";

        /// <summary>
        /// Writes the generator's configuration: one Module per code, in the order given, with
        /// its value and demo length. demoLengths may be one shorter than moduleCodes (the main
        /// module added for the serial has none).
        /// </summary>
        public void GenerateConfigFile(string customerID, string mainModuleCode, string productName, string projectFile,
            List<string> moduleCodes, List<string> values, List<int> demoLengths)
        {
            _projectFile = projectFile;
            XmlTextWriter writer = new XmlTextWriter(ConfigFile, null);
            try
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteComment("Custom config to user order " + customerID);
                writer.WriteStartElement("Connector");
                writer.WriteStartElement("Product");
                writer.WriteElementString("ProductID", mainModuleCode);
                writer.WriteElementString("ProductName", productName);
                writer.WriteElementString("ProjectFilename", projectFile);
                writer.WriteElementString("LicenceFileID", "no");
                writer.WriteElementString("LicenceFile", "no");
                writer.WriteElementString("ActivationKey", "yes");
                writer.WriteElementString("CopyProtection", "1");
                writer.WriteElementString("CreateCopyProtectionKey", "no");
                writer.WriteStartElement("Modules");
                for (int i = 0; i < moduleCodes.Count; i++)
                {
                    int demoLength = i < demoLengths.Count ? demoLengths[i] : 0;
                    writer.WriteStartElement("Module");
                    writer.WriteElementString("ModuleNumber", moduleCodes[i]);
                    writer.WriteElementString("Demoversion", demoLength > 0 ? "yes" : "no");
                    writer.WriteElementString("DemoLength", demoLength.ToString());
                    writer.WriteElementString("Value", i < values.Count ? values[i] : "");
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            finally
            {
                writer.Close();
            }
        }

        public void GenerateOrderFile(string customerID, string mainModuleCode, string registrationName, string hardwareID, int copyProtection)
        {
            XmlTextWriter writer = new XmlTextWriter(OrderFile, null);
            try
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("LP-Order");
                writer.WriteElementString("OrderInformation", customerID);
                writer.WriteStartElement("Product");
                writer.WriteElementString("ProductID", mainModuleCode);
                writer.WriteElementString("Quantity", "1");
                writer.WriteEndElement();
                writer.WriteStartElement("Registration");
                writer.WriteElementString("RegistrationName", registrationName);
                writer.WriteElementString("InstallationCode", hardwareID);
                writer.WriteElementString("CopyProtection", copyProtection.ToString());
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            finally
            {
                writer.Close();
            }
        }

        /// <summary>
        /// Runs the generator on the order and returns its keys as {key, module code}, in the
        /// order the modules were given.
        /// </summary>
        public List<string[]> ReadOrderFile(string customerID)
        {
            Process generator = new Process();
            generator.StartInfo.FileName = "alg/AutoLicGenerator.exe";
            generator.StartInfo.Arguments = " " + OrderFile + " -xml yes -ky keys.xml";
            generator.StartInfo.UseShellExecute = true;
            generator.StartInfo.CreateNoWindow = true;
            generator.Start();
            generator.WaitForExit(50000);
            string keyFile = Path.Combine(Path.GetDirectoryName(_projectFile), Path.GetFileNameWithoutExtension(_projectFile) + "_activation_key.txt");
            List<string[]> keys = new List<string[]>();
            XmlDocument document = new XmlDocument();
            document.Load(keyFile);
            foreach (XmlNode actKey in document.GetElementsByTagName("ActKey"))
            {
                keys.Add(new string[] { actKey["TheKey"].InnerText, actKey["ModuleID"].InnerText });
            }
            return keys;
        }
    }
}
