/*
 * Reads a deployment manifest from a URL or a local folder and takes from it the published
 * version, the mapFileExtensions flag, and the application manifest's codebase and name.
 * ApplicationManifest stays null until LoadApplicationManifest is called. Both loaders turn any
 * failure into null, the remote one through the quiet error handler and the local one through the
 * given log. Save writes back the bytes exactly as read.
 */
using Downloader.MiscFuncs;
using System;
using System.IO;
using System.Net;
using System.Xml.Linq;

namespace Downloader.VersionFetcher.Manifests
{
    /// <summary>
    /// The deployment manifest (.application): the published version and where its application
    /// manifest lies.
    /// </summary>
    public class DeploymentManifest
    {
        private byte[] content;
        private Uri sourceUri;
        private string applicationManifestCodebase;
        private string applicationManifestName;
        private bool mapFileExtensions;

        public Version CurrentPublishedVersion { get; private set; }
        public ApplicationManifest ApplicationManifest { get; private set; }

        private DeploymentManifest(byte[] content, Uri sourceUri)
        {
            this.content = content;
            // sourceUri is the base for resolving the codebase; it is null for a manifest loaded
            // from a folder.
            this.sourceUri = sourceUri;
            XElement root = ManifestXml.parse(content);
            // Version parsing throws when the version attribute is missing or malformed, and both
            // loaders turn that into a null result.
            CurrentPublishedVersion = new Version(ManifestXml.attribute(ManifestXml.child(root, "assemblyIdentity"), "version"));
            mapFileExtensions = ManifestXml.attribute(ManifestXml.child(root, "deployment"), "mapFileExtensions") == "true";
            XElement dependentAssembly = ManifestXml.child(ManifestXml.child(root, "dependency"), "dependentAssembly");
            // Backslashes become slashes so the codebase resolves as URI path segments:
            // Application Files\App_1_0\App.exe.manifest, resolved against the .application
            // address, replaces that address's last segment.
            applicationManifestCodebase = ManifestXml.attribute(dependentAssembly, "codebase").Replace('\\', '/');
            applicationManifestName = new AssemblyIdentity(ManifestXml.child(dependentAssembly, "assemblyIdentity")).Name;
        }

        /// <returns>null when it can't be fetched or read</returns>
        public static DeploymentManifest FetchLatestDeploymentManifest(Uri uri)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    return new DeploymentManifest(client.DownloadData(uri), uri);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleQuietException(ex);
                return null;
            }
        }

        /// <returns>null when missing or unreadable</returns>
        public static DeploymentManifest LoadLocalDeploymentManifest(ILog log, string folder, string fileName)
        {
            try
            {
                return new DeploymentManifest(File.ReadAllBytes(Path.Combine(folder, fileName)), null);
            }
            catch (Exception ex)
            {
                log.writeLine("Local deployment manifest unreadable: " + ex.Message);
                return null;
            }
        }

        /// <param name="folder">null: download it from its codebase; otherwise the folder it was saved to</param>
        public void LoadApplicationManifest(string folder)
        {
            byte[] applicationContent;
            if (folder == null)
            {
                using (WebClient client = new WebClient())
                {
                    applicationContent = client.DownloadData(new Uri(sourceUri, applicationManifestCodebase));
                }
            }
            else
            {
                // From a folder the file is found by identity name, e.g. the name App.exe gives
                // App.exe.manifest.
                applicationContent = File.ReadAllBytes(Path.Combine(folder, applicationManifestName + ".manifest"));
            }
            // The published version, not the application manifest's own, places every file under
            // its version folder.
            ApplicationManifest = new ApplicationManifest(applicationContent, CurrentPublishedVersion.ToString(), mapFileExtensions);
        }

        public void Save(string path)
        {
            ManifestXml.save(content, path);
        }
    }
}
