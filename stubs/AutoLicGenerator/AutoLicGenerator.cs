// A plain stand-in for the licensing vendor's key generator alg/AutoLicGenerator.exe, which
// cannot be had here. Its keys are NOT the vendor's: each is a hash of the order and the module.
// Usage: AutoLicGenerator.exe ORDERFILE [-xml yes -ky keys.xml]. It reads config-autogenerator.xml
// from the working directory and the order file, and writes
// <project file name without extension>_activation_key.txt with one ActKey per module asked for.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace AutoLicGenerator
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            XmlDocument config = new XmlDocument();
            config.Load("config-autogenerator.xml");
            XmlDocument order = new XmlDocument();
            order.Load(args[0].Trim());
            string registration = Text(order.DocumentElement, "Registration/RegistrationName") + "|"
                + Text(order.DocumentElement, "Registration/InstallationCode") + "|"
                + Text(order.DocumentElement, "Registration/CopyProtection");

            string projectFile = Text(config.DocumentElement, "Product/ProjectFilename");
            string keyFile = Path.Combine(Path.GetDirectoryName(projectFile), Path.GetFileNameWithoutExtension(projectFile) + "_activation_key.txt");
            XmlTextWriter writer = new XmlTextWriter(keyFile, null);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartElement("ActivationKeys");
            foreach (XmlNode module in config.DocumentElement.SelectNodes("Product/Modules/Module"))
            {
                string moduleCode = Text(module, "ModuleNumber");
                writer.WriteStartElement("ActKey");
                writer.WriteElementString("TheKey", Key(registration + "|" + moduleCode + "|" + Text(module, "Value") + "|" + Text(module, "DemoLength")));
                writer.WriteElementString("ModuleID", moduleCode);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.Close();
            return 0;
        }

        private static string Text(XmlNode node, string path)
        {
            XmlNode found = node.SelectSingleNode(path);
            return found == null ? "" : found.InnerText;
        }

        /// <summary>
        /// Four groups of five characters taken from the SHA-256 hash of the text.
        /// </summary>
        private static string Key(string text)
        {
            const string alphabet = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(text));
            StringBuilder key = new StringBuilder();
            for (int i = 0; i < 20; i++)
            {
                if (i > 0 && i % 5 == 0) key.Append('-');
                key.Append(alphabet[hash[i] % alphabet.Length]);
            }
            return key.ToString();
        }
    }
}
