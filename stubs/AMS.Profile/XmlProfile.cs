// Stand-in for AMS.Profile's XmlProfile (no package registry serves it): sections and entries kept
// in an XML file, <profile><section name=".."><entry name="..">value</entry></section></profile>.
using System.IO;
using System.Xml;

namespace AMS.Profile
{
    public class XmlProfile
    {
        private static readonly object fileLock = new object();
        private readonly string path;

        public XmlProfile(string path)
        {
            this.path = path;
        }

        public string GetValue(string section, string entry, string defaultValue)
        {
            lock (fileLock)
            {
                XmlElement element = findEntry(load(), section, entry);
                return element == null ? defaultValue : element.InnerText;
            }
        }

        public void SetValue(string section, string entry, object value)
        {
            lock (fileLock)
            {
                XmlDocument doc = load();
                XmlElement element = findEntry(doc, section, entry);
                if (element == null)
                {
                    XmlElement sectionElement = (XmlElement)doc.DocumentElement.SelectSingleNode(sectionXPath(section));
                    if (sectionElement == null)
                    {
                        sectionElement = doc.CreateElement("section");
                        sectionElement.SetAttribute("name", section);
                        doc.DocumentElement.AppendChild(sectionElement);
                    }
                    element = doc.CreateElement("entry");
                    element.SetAttribute("name", entry);
                    sectionElement.AppendChild(element);
                }
                // A null value throws here, whereas AMS.Profile's SetValue removes the entry
                // instead.
                element.InnerText = value.ToString();
                save(doc);
            }
        }

        public void RemoveEntry(string section, string entry)
        {
            lock (fileLock)
            {
                XmlDocument doc = load();
                XmlElement element = findEntry(doc, section, entry);
                if (element != null)
                {
                    element.ParentNode.RemoveChild(element);
                    save(doc);
                }
            }
        }

        private XmlDocument load()
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(path))
            {
                doc.Load(path);
            }
            else
            {
                doc.AppendChild(doc.CreateElement("profile"));
            }
            return doc;
        }

        private void save(XmlDocument doc)
        {
            string folder = Path.GetDirectoryName(path);
            if (folder != string.Empty)
            {
                Directory.CreateDirectory(folder);
            }
            doc.Save(path);
        }

        private static XmlElement findEntry(XmlDocument doc, string section, string entry)
        {
            foreach (XmlElement element in doc.DocumentElement.SelectNodes(sectionXPath(section) + "/entry"))
            {
                if (element.GetAttribute("name") == entry)
                {
                    return element;
                }
            }
            return null;
        }

        private static string sectionXPath(string section)
        {
            // Names are compared as attributes, so any character may stand in them.
            return "section[@name=" + xpathLiteral(section) + "]";
        }

        private static string xpathLiteral(string value)
        {
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }
    }
}
