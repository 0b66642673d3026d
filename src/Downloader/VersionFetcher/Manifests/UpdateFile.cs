/*
 * Describes one file to fetch, built from a manifest element. It keeps the server-relative name,
 * the size and the optional hash, and derives the local destination and the download URI from the
 * version through VersionFetcher. Each GetDownloader call hands these to a new FileDownloader.
 */
using Downloader.Tools;
using System;
using System.IO;
using System.Xml.Linq;

namespace Downloader.VersionFetcher.Manifests
{
    public interface IDownloadableFile
    {
        /// <summary>
        /// The name on the server, relative to the version's folder.
        /// </summary>
        string getName();
        /// <returns>long.MinValue when the manifest gives no size</returns>
        long getSize();
        string getDestinationPath();
        FileDownloader GetDownloader();
    }

    /// <summary>
    /// A file of an application manifest, a dependentAssembly or a file element.
    /// </summary>
    public class UpdateFile : IDownloadableFile
    {
        private string name;
        private long size;
        private string version;
        private string hashAlgorithm;
        private byte[] digest;

        public UpdateFile(XElement element, string path, string version, bool mapFileExtensions)
        {
            this.version = version;
            // With mapFileExtensions the extra extension becomes part of the name, so both the
            // download URI and the destination path carry it. Backslashes become slashes for use
            // in the URI.
            name = path.Replace('\\', '/') + (mapFileExtensions ? VersionFetcher.deployExtraExt : string.Empty);
            string sizeValue = ManifestXml.attribute(element, "size");
            size = sizeValue == null ? long.MinValue : long.Parse(sizeValue);
            XElement hash = ManifestXml.child(element, "hash");
            // The explicit string cast of an XElement gives null for a missing element, so a file
            // with no hash keeps a null digest and hashAlgorithm.
            string digestValue = (string)ManifestXml.child(hash, "DigestValue");
            if (digestValue != null)
            {
                digest = Convert.FromBase64String(digestValue);
                string algorithm = ManifestXml.attribute(ManifestXml.child(hash, "DigestMethod"), "Algorithm");
                // An Algorithm value ending in sha1 selects SHA-1, and every other value selects
                // SHA-256.
                hashAlgorithm = algorithm.EndsWith("sha1") ? "sha1" : "sha256";
            }
        }

        public string getName()
        {
            return name;
        }

        public long getSize()
        {
            return size;
        }

        public string getDestinationPath()
        {
            return Path.Combine(VersionFetcher.getVersionPath(version), name);
        }

        public FileDownloader GetDownloader()
        {
            return new FileDownloader(this, new Uri(VersionFetcher.getProductVersionUriPath(version) + "/" + name), hashAlgorithm, digest);
        }
    }
}
