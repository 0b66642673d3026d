/*
 * Parses an application manifest's bytes into its identity, its entry point and a map of download
 * groups holding UpdateFile entries. The raw bytes are kept, so Save writes the manifest back
 * unchanged. Install-type dependentAssembly elements and file elements both become UpdateFile
 * entries, and addFile picks the group for each.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Downloader.VersionFetcher.Manifests
{
    /// <summary>
    /// The application manifest: the entry point and the files and assemblies, by download group.
    /// Those that are not optional or name no group are "Mandatory".
    /// </summary>
    public class ApplicationManifest
    {
        private const string mandatoryGroupName = "Mandatory";

        private byte[] content;

        public AssemblyIdentity AssemblyIdentity { get; private set; }
        public EntryPoint EntryPoint { get; private set; }
        public Dictionary<string, DownloadGroupInfo> Groups { get; private set; }

        public IEnumerable<IDownloadableFile> MandatoryDownloadableFiles
        {
            get { return Groups[mandatoryGroupName].downloadableFiles; }
        }

        public IEnumerable<IDownloadableFile> DownloadableFiles
        {
            // Enumerated lazily across every group, Mandatory included, in no promised order.
            get { return Groups.Values.SelectMany(group => group.downloadableFiles); }
        }

        public ApplicationManifest(byte[] content, string version, bool mapFileExtensions)
        {
            this.content = content;
            XElement root = ManifestXml.parse(content);
            AssemblyIdentity = new AssemblyIdentity(ManifestXml.child(root, "assemblyIdentity"));
            EntryPoint = new EntryPoint(ManifestXml.child(ManifestXml.child(root, "entryPoint"), "commandLine"));
            Groups = new Dictionary<string, DownloadGroupInfo>();
            // The Mandatory group is created up front, so MandatoryDownloadableFiles can index it
            // even when no file is mandatory.
            Groups[mandatoryGroupName] = new DownloadGroupInfo();
            foreach (XElement dependency in ManifestXml.children(root, "dependency"))
            {
                foreach (XElement assembly in ManifestXml.children(dependency, "dependentAssembly"))
                {
                    // Only install dependencies are files to fetch. For these, the optional flag
                    // is read from the enclosing dependency element, while a file element carries
                    // its own.
                    if (ManifestXml.attribute(assembly, "dependencyType") == "install")
                    {
                        addFile(ManifestXml.attribute(assembly, "group"), ManifestXml.attribute(dependency, "optional"), new UpdateFile(assembly, ManifestXml.attribute(assembly, "codebase"), version, mapFileExtensions));
                    }
                }
            }
            foreach (XElement file in ManifestXml.children(root, "file"))
            {
                addFile(ManifestXml.attribute(file, "group"), ManifestXml.attribute(file, "optional"), new UpdateFile(file, ManifestXml.attribute(file, "name"), version, mapFileExtensions));
            }
        }

        private void addFile(string group, string optional, UpdateFile file)
        {
            // A group counts only when the file is also optional. group="extras" with
            // optional="true" goes to extras; the same with optional absent goes to Mandatory, and
            // optional="true" with no group goes to Mandatory too.
            if (group == null || optional != "true")
            {
                group = mandatoryGroupName;
            }
            if (!Groups.ContainsKey(group))
            {
                Groups[group] = new DownloadGroupInfo();
            }
            Groups[group].files.Add(file);
        }

        public void Save(string path)
        {
            ManifestXml.save(content, path);
        }
    }

    public class DownloadGroupInfo
    {
        public List<UpdateFile> files = new List<UpdateFile>();

        public IEnumerable<IDownloadableFile> downloadableFiles
        {
            get { return files; }
        }
    }
}
