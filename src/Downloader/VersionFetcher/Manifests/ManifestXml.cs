/*
 * Helpers that read manifests by local name and tolerate missing parts. children of a null element
 * is empty, and child or attribute of a null element is null, so chained lookups give null rather
 * than throwing. save creates the folder before writing the bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Downloader.VersionFetcher.Manifests
{
    /// <summary>
    /// ClickOnce manifests are read by local names: namespaces, signatures and unknown elements
    /// are ignored.
    /// </summary>
    internal static class ManifestXml
    {
        public static XElement parse(byte[] content)
        {
            using (MemoryStream stream = new MemoryStream(content))
            {
                return XDocument.Load(stream).Root;
            }
        }

        public static IEnumerable<XElement> children(XElement parent, string localName)
        {
            // Matching on LocalName ignores the XML namespace, so elements in any namespace match
            // alike.
            return parent == null ? Enumerable.Empty<XElement>() : parent.Elements().Where(e => e.Name.LocalName == localName);
        }

        public static XElement child(XElement parent, string localName)
        {
            return children(parent, localName).FirstOrDefault();
        }

        public static string attribute(XElement element, string localName)
        {
            XAttribute attribute = element == null ? null : element.Attributes().FirstOrDefault(a => a.Name.LocalName == localName);
            return attribute == null ? null : attribute.Value;
        }

        public static void save(byte[] content, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, content);
        }
    }

    public class AssemblyIdentity
    {
        public string Name;

        public AssemblyIdentity(XElement element)
        {
            // Name is null when the element or its name attribute is missing.
            Name = ManifestXml.attribute(element, "name");
        }
    }
}
