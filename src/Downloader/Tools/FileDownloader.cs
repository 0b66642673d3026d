/*
 * Gets one manifest file into its version folder and verifies it. A copy from the previous
 * version's folder can be tried first. Download streams the file from the server into a .part
 * file, which replaces the destination only once its size and hash match. Cancel may be called
 * from another thread to stop a running Download, and deployFileFromFolder later copies a finished
 * file to its active path. Both fetch paths judge a file with isIntact.
 */
using Downloader.VersionFetcher;
using Downloader.VersionFetcher.Manifests;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;

namespace Downloader.Tools
{
    /// <summary>
    /// Fetches one manifest file to its place in a version folder.
    /// </summary>
    public class FileDownloader
    {
        private const string partialExt = ".part";

        private IDownloadableFile file;
        private Uri uri;
        private string hashAlgorithm;
        private byte[] digest;
        /// <summary>
        /// Both fields are volatile because Cancel runs on a different thread than Download;
        /// Download's finally clears request, so Cancel only aborts a live request.
        /// </summary>
        private volatile bool canceled;
        private volatile WebRequest request;

        /// <param name="hashAlgorithm">"sha1" or "sha256"; null when the manifest gives no hash.</param>
        public FileDownloader(IDownloadableFile file, Uri uri, string hashAlgorithm, byte[] digest)
        {
            this.file = file;
            this.uri = uri;
            this.hashAlgorithm = hashAlgorithm;
            this.digest = digest;
        }

        /// <summary>
        /// Copies the same file from the previous version's folder when that one is intact, so an
        /// upgrade downloads only what changed.
        /// </summary>
        public void fetchFileFromPreviousVersionIfNeeded(string previousVersionFolder)
        {
            if (previousVersionFolder == null)
            {
                return;
            }
            try
            {
                string destination = file.getDestinationPath();
                string previous = Path.Combine(previousVersionFolder, file.getName());
                // Nothing is copied when the destination is already intact, and a damaged
                // destination is overwritten.
                if (!isIntact(destination) && isIntact(previous))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(destination));
                    File.Copy(previous, destination, true);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleQuietException(ex);
            }
        }

        public bool Download(IUpdateNotifier updateNotifier)
        {
            string destination = file.getDestinationPath();
            if (isIntact(destination))
            {
                // Counts as downloaded, so the progress still reaches 100%.
                updateNotifier.EndFileDownload(uri, new FileInfo(destination).Length);
                updateNotifier.OnProgressChanged(new DownloadProgress(0));
                return true;
            }
            // Data goes to a side file first, so a broken or canceled transfer never leaves a
            // partial file under the real name; finally removes the side file on every exit.
            string partialPath = destination + partialExt;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(destination));
                updateNotifier.BeginFileDownload(uri, file.getSize());
                long received = 0;
                request = WebRequest.Create(uri);
                using (WebResponse response = request.GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = File.Create(partialPath))
                {
                    byte[] buffer = new byte[64 * 1024];
                    int read;
                    // canceled is checked before each read, so a cancel takes effect within one 64
                    // KiB chunk even before Abort breaks the read. BytesReceived is the running
                    // total for this file.
                    while (!canceled && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        received += read;
                        updateNotifier.OnProgressChanged(new DownloadProgress(received));
                    }
                }
                // The finished .part is checked before it replaces anything; on a mismatch false
                // is returned and finally deletes it.
                if (canceled || !isIntact(partialPath))
                {
                    return false;
                }
                // File.Move fails when the target exists, so the old copy, already found not
                // intact, is removed first.
                File.Delete(destination);
                File.Move(partialPath, destination);
                updateNotifier.EndFileDownload(uri, received);
                return true;
            }
            catch (Exception ex)
            {
                // An aborted request throws from GetResponse or Read; after a cancel that
                // exception is expected and is not reported.
                if (!canceled)
                {
                    ErrorHandler.handleQuietException(ex);
                }
                return false;
            }
            finally
            {
                request = null;
                if (File.Exists(partialPath))
                {
                    File.Delete(partialPath);
                }
            }
        }

        public void Cancel()
        {
            // canceled is set before the abort, so Download treats the exception that the abort
            // causes as a cancel.
            canceled = true;
            WebRequest running = request;
            if (running != null)
            {
                running.Abort();
            }
        }

        public static bool deployFileFromFolder(IDownloadableFile file)
        {
            string source = file.getDestinationPath();
            if (!File.Exists(source))
            {
                return false;
            }
            string target = VersionFetcher.VersionFetcher.getActiveFilePath(file);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(source, target, true);
            return true;
        }

        /// <summary>
        /// True when the file exists with the manifest's size and, where it gives one, its hash.
        /// </summary>
        private bool isIntact(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            // long.MinValue from getSize means the manifest gives no size, so only the hash, if
            // there is one, decides.
            if (file.getSize() != long.MinValue && new FileInfo(path).Length != file.getSize())
            {
                return false;
            }
            if (digest == null)
            {
                return true;
            }
            // Every algorithm name other than sha1 is checked as SHA-256, matching the two values
            // UpdateFile sets.
            using (HashAlgorithm hasher = hashAlgorithm == "sha1" ? (HashAlgorithm)SHA1.Create() : SHA256.Create())
            using (FileStream stream = File.OpenRead(path))
            {
                return hasher.ComputeHash(stream).SequenceEqual(digest);
            }
        }
    }
}
