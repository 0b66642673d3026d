/*
 * Keeps the set of download group names marked as downloaded, stored as one comma-separated line
 * in downloadedGroups.txt under a base folder. The constructor loads the file. Each mark call that
 * changes the list rewrites the whole file from ToString, and deploy copies the file to the active
 * version folder.
 */
using Downloader.VersionFetcher;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Downloader.VersionFetcher
{
    public class DownloadGroupsRepository
    {
        private const string fileName = "downloadedGroups.txt";

        private string filePath;
        private List<string> downloadedGroups;

        public DownloadGroupsRepository(string baseFoder)
        {
            this.filePath = Path.Combine(baseFoder, fileName);
            downloadedGroups = new List<string>();
            load();
        }

        /// <summary>
        /// A missing or unreadable file is ignored, so the repository then starts empty.
        /// </summary>
        private void load()
        {
            try
            {
                string fileContent = File.ReadAllText(filePath);
                string[] splittedValue = fileContent.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string group in splittedValue)
                {
                    downloadedGroups.Add(group);
                }
            }
            catch { }
        }

        private void save()
        {
            try
            {
                // Write failures are reported through ErrorHandler instead of being thrown, so
                // afterwards the in-memory list may differ from the file.
                File.WriteAllText(filePath, this.ToString());
            }
            catch (Exception e)
            {
                ErrorHandler.handleQuietException(e);
            }
        }


        /// <summary>
        /// Copies itself to active version path (overwriting)
        /// </summary>
        /// <returns>true on success</returns>
        public bool deploy()
        {
            // The target folder gets the same file name. If nothing was ever saved and no file
            // exists, the copy fails and false is returned.
            string targetPath = Path.Combine(VersionFetcher.activeVersionPath, Path.GetFileName(filePath));
            try
            {
                File.Copy(filePath, targetPath, true);
            }
            catch (Exception e)
            {
                ErrorHandler.handleQuietException(e);
                return false;
            }
            return true;
        }

        public void markGroupAsDownloaded(string groupName)
        {
            // A name that is already marked causes no write.
            if (downloadedGroups.Contains(groupName))
                return;
            downloadedGroups.Add(groupName);
            save();
        }

        public void markGroupAsNotDownloaded(string groupName)
        {
            // An unmarked name causes no write.
            if (!downloadedGroups.Contains(groupName))
                return;
            downloadedGroups.Remove(groupName);
            save();
        }

        public bool isGroupDownloaded(string groupName)
        {
            return downloadedGroups.Contains(groupName);
        }

        public override string ToString()
        {
            return string.Join(",", downloadedGroups.ToArray());
        }
    }
}
