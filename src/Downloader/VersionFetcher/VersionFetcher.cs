/*
 * Keeps one product's installed versions under a local data folder: it downloads a published
 * version from the product's remote manifests, copies it into a fixed ActiveVersion folder and
 * starts the application from there. Progress is persisted in an XML profile under three entries:
 * the version being downloaded, the version ready to switch to, and the current version. A caller
 * must run initFetcher first, then fetchNewInstall on a fresh install, then run. run applies a
 * ready upgrade, starts the app and finishes optional download groups. It then never returns if
 * update checks are on: every period it downloads a newer version beside the active one and marks
 * it Ready for the next run.
 */
using AMS.Profile;
using Downloader.MiscFuncs;
using Downloader.Tools;
using Downloader.VersionFetcher.Manifests;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Downloader.VersionFetcher
{
    public class VersionFetcher
    {
        /// <summary>
        /// Root for every local path below; the version repository, the active copy and the
        /// fetch-info file all derive from it.
        /// </summary>
        public static string BaseFolder
        {
            get { return Program.getDataPath(); }
        }
        public static string VersionRepositoryFolder
        {
            get { return Path.Combine(BaseFolder, productName); }
        }
        /// <summary>
        /// Folder the application is run from; a ready version is copied here by deployVersion and
        /// switchActiveVersion, never run from its own version folder.
        /// </summary>
        public static string activeVersionBasePath
        {
            get { return Path.Combine(VersionRepositoryFolder, activeVersionFolderName); }
        }
        public static string activeVersionPath
        {
            get { return Path.Combine(activeVersionBasePath, innerVersionFolderName); }
        }
        public static string appDataFolder
        {
            get { return Path.Combine(VersionRepositoryFolder, appDataFolderName); }
        }
        public static string installConfigPath
        {
            get { return Path.Combine(appDataFolder, "installConfig.xml"); }
        }
        /// <summary>
        /// Sits beside the repository folder rather than inside it, so removeAllVersionFolders
        /// leaves it alone and removeVersionFetchInfo deletes it separately.
        /// </summary>
        public static string versionFetchInfoPath
        {
            get { return Path.Combine(BaseFolder, "VersionFetchInfo.xml"); }
        }

        private const string productName = "Garderix";
        /// <summary>
        /// Written into the install config together with the version when no batch is given.
        /// </summary>
        private const int batchNumber = 5;
        public const string productHostUri = "http://app.launcher.example/";                                       
        private const string uriFolderName = "win/batch5/Garderix/";
        private const string productBaseUriPath = "http://app.launcher.example/win/batch5/Garderix/";
        private const string productManifestUriPath = "http://app.launcher.example/win/batch5/Garderix/Garderix.application";
        private const string LocalDeploymentManifestFilename = "Garderix.manifest";
        /// <summary>
        /// Suffix carried by downloaded files; it is stripped when files are copied into the active
        /// folder, so "a.dll.deploy" becomes "a.dll".
        /// </summary>
        public const string deployExtraExt = ".deploy";
        private const string activeVersionFolderName = "ActiveVersion";
        private const string innerVersionFolderName = "Application Files";
        private const string appDataFolderName = "AppData";
        /// <summary>
        /// Entry names in the fetch-info profile, all stored under the productName section; an
        /// absent entry reads back as the default passed to GetValue.
        /// </summary>
        private const string inDownloadEntryname = "In Download";
        private const string readyVersionEntryname = "Ready";
        private const string currentVersionEntryname = "Current";
        private const int versionCheckDueTime = 300*1000;   // 5 minutes
        private const int versionCheckPeriod = 19*3600*1000;// 19 hours
        /// <summary>
        /// Attempts per file or manifest; with a 2000 ms sleep after each failed attempt, the worst
        /// case adds 5 x 2 s = 10 s of waiting.
        /// </summary>
        private const int maxDownloadRetries = 5;
        private const int delayBetweenDownloadRetries = 2000; // ms
        /// <summary>
        /// Repository of the active version, shared between fetchNewInstall and run; run clears it
        /// before entering the periodic loop.
        /// </summary>
        private DownloadGroupsRepository groupRepository;
        public XmlProfile versionFetchInfo;
        /// <summary>
        /// Handed to each downloader before it downloads; set to the current version's folder at
        /// init and to the newly active version's folder after a switch or a fresh install.
        /// </summary>
        private string previousVersionFolder;
        /// <summary>
        /// Compared in removeVersionFolder so the active version's folder is never deleted;
        /// switchActiveVersion updates it before deleting the old folder.
        /// </summary>
        private string currentVersion;
        private string readyVersion;
        /// <summary>
        /// Set by cancel, possibly from another thread, and polled between files and retries; it is
        /// never reset, so a canceled instance stays canceled.
        /// </summary>
        public bool canceled = false;
        /// <summary>
        /// Percentage updated from the notifier during a background upgrade download and reset to 0
        /// when each check ends.
        /// </summary>
        public int backgroundDownloadProgress = 0;
        private ILog log = new EmptyLogger();

        /// <summary>
        /// Human-readable phase name, overwritten at each step and left at "Idle" between periodic
        /// checks.
        /// </summary>
        public string currentState = "Init";
        public string latestError = "";
        /// <summary>
        /// Released by checkUpgradeNow to end the periodic wait early; being auto-reset, one Set
        /// wakes exactly one wait.
        /// </summary>
        private AutoResetEvent checkForUpdatesAutoEvent = new AutoResetEvent(false);
        /// <summary>
        /// Non-null only while fetchFile is inside Download, so cancel can abort the transfer in
        /// progress.
        /// </summary>
        private FileDownloader currentDownloader = null;


        public VersionFetcher()
        {
            versionFetchInfo = constractVersionFetchInfo();
        }
        // --------------------------------------------------------------------------------------------
        private static XmlProfile constractVersionFetchInfo()
        {
            return new XmlProfile(versionFetchInfoPath);
        }
        // --------------------------------------------------------------------------------------------
        public static bool hasWaitingUpgrade()
        {
            // Static, so callers can ask without an instance; any failure reading the profile
            // counts as no waiting upgrade.
            try
            {
                XmlProfile versionFetchInfo = constractVersionFetchInfo();
                return versionFetchInfo.GetValue(productName, readyVersionEntryname, null) != null;
            }
            catch { }
            return false;
        }
        // --------------------------------------------------------------------------------------------
        public static string getReadyVersion()
        {
            try
            {
                XmlProfile versionFetchInfo = constractVersionFetchInfo();
                return versionFetchInfo.GetValue(productName, readyVersionEntryname, string.Empty);
            }
            catch { }
            return string.Empty;
        }
        // --------------------------------------------------------------------------------------------
        public static string getInDownloadVersion()
        {
            try
            {
                XmlProfile versionFetchInfo = constractVersionFetchInfo();
                return versionFetchInfo.GetValue(productName, inDownloadEntryname, string.Empty);
            }
            catch { }
            return string.Empty;
        }

        /// <summary>
        /// Reads the active version's repository, not the repository of a version still
        /// downloading.
        /// </summary>
        public static bool isDownloadGroupAvilable(string groupName)
        {
            DownloadGroupsRepository groupRepository = new DownloadGroupsRepository(activeVersionPath);
            return groupRepository.isGroupDownloaded(groupName);
        }
        // --------------------------------------------------------------------------------------------
        public static string getProductVersionUriPath(string version)
        {
            return productBaseUriPath + innerVersionFolderName + "/" + productName + "_" + version.Replace('.','_');  
        }

        // --------------------------------------------------------------------------------------------
        public static string getVersionBasePath(DeploymentManifest deploymentManifest)
        {
            return getVersionBasePath(deploymentManifest.CurrentPublishedVersion.ToString());
        }

        // --------------------------------------------------------------------------------------------
        public static string getVersionBasePath(string version)
        {
            return Path.Combine(VersionRepositoryFolder, version);
        }
        // --------------------------------------------------------------------------------------------
        public static string getVersionPath(DeploymentManifest deploymentManifest)
        {
            return getVersionPath(deploymentManifest.CurrentPublishedVersion.ToString());
        }

        // --------------------------------------------------------------------------------------------
        public static string getVersionPath(string version)
        {
            return Path.Combine(getVersionBasePath(version), innerVersionFolderName);
        }

        // --------------------------------------------------------------------------------------------
        public static string getActiveFilePath(IDownloadableFile file)
        {
            // Maps a downloadable file to its copy inside the active folder, without the .deploy
            // suffix.
            return Path.Combine(activeVersionPath, TrimEnd(file.getName(), deployExtraExt));
        }

        // --------------------------------------------------------------------------------------------
        public static void updateInstallConfigVersion(string version)
        {
            updateInstallConfigVersion(version, batchNumber);
        }
        // --------------------------------------------------------------------------------------------
        public static void updateInstallConfigVersion(string version, int batch)
        {
            // Writes the version and the batch under the "Version info" section; a failure is only
            // reported, so callers continue either way.
            try
            {
                XmlProfile installConfig = new XmlProfile(installConfigPath);
                installConfig.SetValue("Version info", "Version", version);
                installConfig.SetValue("Version info", "batch", batch);
            }
            catch (Exception ex)
            {
                ErrorHandler.handleQuietException(ex);
            }
        }
        // --------------------------------------------------------------------------------------------
        public void cancel()
        {
            // The flag is set before the downloader is canceled, so when Download returns false
            // the retry loop sees the flag and stops instead of sleeping and retrying.
            canceled = true;
            try
            {
                if (currentDownloader != null)
                {
                    currentDownloader.Cancel();
                }
            }
            catch { }
        }
        // --------------------------------------------------------------------------------------------
        private bool fetchFile(IDownloadableFile file, IUpdateNotifier updateNotifier)
        {
            // Gives the downloader the previous version's folder before downloading; the
            // downloader is published in currentDownloader only for the duration of Download.
            FileDownloader downloader = file.GetDownloader();
            downloader.fetchFileFromPreviousVersionIfNeeded(previousVersionFolder);
            currentDownloader = downloader;
            bool ret = downloader.Download(updateNotifier);
            currentDownloader = null;
            return ret;
        }
        private bool fetchDownloadFiles(IEnumerable<IDownloadableFile> files, IUpdateNotifier updateNotifier)
        {
            // Stops at the first file that still fails after retries and records its name as the
            // latest error; a cancel is checked before each file.
            foreach (IDownloadableFile file in files)
            {
                if(canceled)
                {
                    return false;
                }
                if (!fetchFileWithRetries(file, updateNotifier))
                {
                    setLatestError("File fetch failed: " + file.getName());
                    return false;
                }
            }
            return true;
        }
        private bool fetchFileWithRetries(IDownloadableFile file, IUpdateNotifier updateNotifier)
        {
            // Tries at most maxDownloadRetries times; a cancel ends the loop right after a failed
            // attempt, without sleeping.
            for (int i = 0; i < maxDownloadRetries; ++i)
            {
                if (fetchFile(file, updateNotifier))
                {
                    return true;
                }
                if (canceled)
                {
                    break;
                }
                Thread.Sleep(delayBetweenDownloadRetries);
            }
            return false;
        }
        // --------------------------------------------------------------------------------------------
        private bool fetchGroupFiles(DownloadGroupInfo downloadGroup, IUpdateNotifier updateNotifier)
        {
            return fetchDownloadFiles(downloadGroup.downloadableFiles, updateNotifier);
        }

        // --------------------------------------------------------------------------------------------
        private bool fetchMandatoryFiles(ApplicationManifest applicationManifest, IUpdateNotifier updateNotifier)
        {
            return fetchDownloadFiles(applicationManifest.MandatoryDownloadableFiles, updateNotifier);
        }
        // --------------------------------------------------------------------------------------------
        private bool continueFetchAllOptionalGroups()
        {
            // Used by the periodic loop to finish optional groups of the active version that run
            // could not complete; it reloads the manifests from disk because run releases them.
            try
            {
                DeploymentManifest currentDeploymentManifest = loadCurrentVersionDeploymentManifest(log);
                currentDeploymentManifest.LoadApplicationManifest(activeVersionPath);
                DownloadGroupsRepository groupRepository = new DownloadGroupsRepository(getVersionPath(currentDeploymentManifest));
                return fetchAllOptionalGroups(currentDeploymentManifest.ApplicationManifest, groupRepository, new EmptyUpdateNotifier(), true);
            }
            catch (Exception ex)
            {
                ErrorHandler.handleQuietException(ex);
                return false;
            }
        }
        // --------------------------------------------------------------------------------------------
        private bool fetchAllOptionalGroups(ApplicationManifest applicationManifest, DownloadGroupsRepository groupRepository, IUpdateNotifier updateNotifier, bool immediateDeploy)
        {
            try
            {
                bool anyNeedsToDeploy = false;
                foreach (var kvp in applicationManifest.Groups)
                {
                    if (kvp.Key == "Mandatory")
                    {
                        continue;   // Skip mandatory group
                    }

                    // The ordering matters: the file check runs only for groups the repository
                    // already lists as downloaded.
                    if (!groupRepository.isGroupDownloaded(kvp.Key) || !verifyDownloadedGroup(kvp.Value))
                    {
                        // The prefix shows whether the group belongs to the running version
                        // ("Init") or to an upgrade being prepared ("Upgrade").
                        currentState = (immediateDeploy ? "Init" : "Upgrade") + " - Optional Group Fetch: " + kvp.Key;
                        if (!fetchGroupFiles(kvp.Value, updateNotifier))
                        {
                            return false;
                        }
                        groupRepository.markGroupAsDownloaded(kvp.Key);
                        if (immediateDeploy)
                        {
                            deployGroup(kvp.Value);
                            // deploy returning false means another deploy is needed; only the
                            // latest call's result is kept for the wait loop below.
                            anyNeedsToDeploy = !groupRepository.deploy();
                        }
                        // Releases memory held by the group's download before the next group
                        // starts.
                        GC.Collect();
                    }
                    else
                    {
                        try
                        {
                            // true means at least one active-folder file was missing or of the
                            // wrong size and was copied again from the version folder, so the
                            // repository is marked and deployed again.
                            if (verifyDeployedGroup(kvp.Value))
                            {
                                groupRepository.markGroupAsDownloaded(kvp.Key);
                                anyNeedsToDeploy = !groupRepository.deploy();
                            }
                        }
                        catch
                        {
                            // A copy that cannot be made unmarks the group, so the next pass
                            // downloads it again.
                            groupRepository.markGroupAsNotDownloaded(kvp.Key);
                            return false;
                        }
                    }
                }
                if (anyNeedsToDeploy)
                {
                    // Retries the repository deploy until it succeeds, sleeping a random 50 to 999
                    // ms between tries.
                    Random rand = new Random();
                    while (anyNeedsToDeploy)
                    {
                        Thread.Sleep(rand.Next(50, 1000));
                        anyNeedsToDeploy = !groupRepository.deploy();
                    }
                }
                return true; // all groups downloaded.
            }
            catch (Exception ex)
            {
                ErrorHandler.handleQuietException(ex);
                return false;
            }
        }

        /// <summary>
        /// Checks the active copy when checkActiveDeployment is set, otherwise the downloaded copy.
        /// A missing file counts as tampered. A size of long.MinValue means the size is unknown, so
        /// only existence is checked.
        /// </summary>
        private bool fileIsTempered(IDownloadableFile file, bool checkActiveDeployment)
        {
            var path = checkActiveDeployment ? getActiveFilePath(file) : file.getDestinationPath();
            if (!File.Exists(path))
            {
                return true;
            }
            if (file.getSize() != long.MinValue)
            {
                FileInfo info = new FileInfo(path);
                if (info.Length != file.getSize())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the active copy was bad and was copied again; a failed copy throws,
        /// which fetchAllOptionalGroups turns into unmarking the group.
        /// </summary>
        private bool verifyDeployedFile(IDownloadableFile file)
        {
            if (fileIsTempered(file, true))
            {
                if (!FileDownloader.deployFileFromFolder(file))
                {
                    throw new Exception("fetchFileFromFolder failed.");
                }
                return true;
            }
            return false;
        }

        private bool verifyDeployedFiles(IEnumerable<IDownloadableFile> files)
        {
            bool didFix = false;
            foreach (IDownloadableFile file in files)
            {
                // The compound OR evaluates verifyDeployedFile for every file, so all bad files
                // are copied again rather than only the first.
                didFix |= verifyDeployedFile(file);
            }
            return didFix;
        }

        private bool verifyDeployedGroup(DownloadGroupInfo downloadGroup)
        {
            return verifyDeployedFiles(downloadGroup.downloadableFiles);
        }

        /// <summary>
        /// true only when every file of the group exists at its download destination with the
        /// expected size; the first bad file ends the check.
        /// </summary>
        private bool verifyDownloadedGroup(DownloadGroupInfo downloadGroup)
        {
            foreach (UpdateFile file in downloadGroup.files)
            {
                if (fileIsTempered(file, false))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Example: ("app.exe.deploy", ".deploy") gives "app.exe"; input without the suffix, or a
        /// null argument, is returned unchanged.
        /// </summary>
        public static string TrimEnd(string input, string suffixToRemove)
        {
            if (input != null && suffixToRemove != null && input.EndsWith(suffixToRemove))
            {
                return input.Substring(0, input.Length - suffixToRemove.Length);
            }
            return input;
        }
        // --------------------------------------------------------------------------------------------
        // Src: https://msdn.microsoft.com/en-us/library/bb762914(v=vs.110).aspx
        private void CopyDirectoryStructure(string baseDir, string newDir, string destPath, string[] exclusions, string suffixToRemove)
        {
            // Copies baseDir\newDir into destPath\newDir recursively, overwriting files and
            // stripping suffixToRemove from file names. newDir is relative to baseDir and empty at
            // the top level.
            String destDir = Path.Combine(destPath, newDir);
            if (!Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }

            String baseSourcePath = Path.Combine(baseDir, newDir);
            string[] directories = Directory.GetDirectories(baseSourcePath);
            string[] files = Directory.GetFiles(baseSourcePath);
            List<string> exclusionList = new List<string>();
            foreach (String exclusion in exclusions)
            {
                // Each exclusion is a path relative to baseDir whose file-name part may hold a
                // wildcard pattern; the matching files are collected as full paths so they compare
                // equal to the paths GetFiles returns below.
                string exclusionBasePath = Path.Combine(baseDir, Path.GetDirectoryName(exclusion));
                string[] exlusionFilesArray = Directory.GetFiles(exclusionBasePath, Path.GetFileName(exclusion));
                foreach (string exclusionFile in exlusionFilesArray)
                {
                    exclusionList.Add(exclusionFile);
                }
            }
            foreach (string file in files)
            {
                if (!exclusionList.Contains(file))
                {
                    string destName = TrimEnd(Path.GetFileName(file), suffixToRemove);
                    string destFile = Path.Combine(destDir, destName);
                    File.Copy(file, destFile, true);
                }
            }
            foreach (string directory in directories)
            {
                // Turns the full subdirectory path back into a path relative to baseDir: with
                // baseDir "V" and directory "V\sub", Substring(2) gives "sub".
                CopyDirectoryStructure(baseDir, directory.Substring(baseDir.Length + 1), destPath, exclusions, suffixToRemove);
            }
        }
        // --------------------------------------------------------------------------------------------
        private void deployVersion(string srcDir, string trgPath)
        {
            // Copies everything with no exclusions and drops the .deploy suffix, so the target
            // holds runnable file names.
            CopyDirectoryStructure(srcDir, string.Empty, trgPath, new string[0], deployExtraExt);
        }
        // --------------------------------------------------------------------------------------------
        private void deployVersion(DeploymentManifest deploymentManifest)
        {
            // Copies the whole version base folder, including the local deployment manifest saved
            // there, over the active folder.
            deployVersion(getVersionBasePath(deploymentManifest), activeVersionBasePath);
        }
        // --------------------------------------------------------------------------------------------
        private void deployGroup(DownloadGroupInfo downloadGroup)
        {
            // Copies each group file into the active folder. An IOException is taken as a locked
            // file and retried every 500 ms without limit, with only the first one reported. Any
            // other exception, including a failed copy, propagates to the caller.
            bool loggedFirstError = false;
            foreach (UpdateFile file in downloadGroup.files)
            {
                while (true)
                {
                    try
                    {
                        if (!FileDownloader.deployFileFromFolder(file))
                        {
                            throw new Exception("fetchFileFromFolder failed.");
                        }
                        break;
                    }
                    catch (IOException ex)
                    {
                        if (!loggedFirstError)
                        {
                            loggedFirstError = true;
                            ErrorHandler.handleQuietException(ex);
                        }
                        // File is locked, try again later.
                        Thread.Sleep(500);
                        continue;
                    }
                }
            }
        }

        // --------------------------------------------------------------------------------------------
        private void removeVersionFolder(string version)
        {
            // Deletes the whole version base folder; the current version is refused and only
            // reported, and a failed delete is reported as well.
            if (version == currentVersion)
            {
                ErrorHandler.handleQuietException(new Exception("Trying to remove active version."));
                return;
            }

            try
            {
                Directory.Delete(getVersionBasePath(version), true);
            }
            catch (Exception ex)
            {
                ErrorHandler.handleQuietException(ex);
            }
        }
        // --------------------------------------------------------------------------------------------
        private long getDownloadSize(IEnumerable<IDownloadableFile> files)
        {
            // Files of unknown size (long.MinValue) are left out of the total: sizes 100, unknown
            // and 50 give 150.
            long ret = 0;
            foreach (IDownloadableFile file in files)
            {
                if (file.getSize() != long.MinValue)
                {
                    ret += file.getSize();
                }
            }
            return ret;
        }
        // --------------------------------------------------------------------------------------------
        private DeploymentManifest beginVersionDownload(DeploymentManifest latestDeploymentManifest, IUpdateNotifier updateNotifier, bool fullDownload)
        {

            // Without a given manifest, the latest is fetched up to maxDownloadRetries times; if
            // all fail, the error is recorded and null tells the caller nothing was downloaded.
            if (latestDeploymentManifest == null)
            {
                for (int i = 0; i < maxDownloadRetries; ++i)
                {
                    latestDeploymentManifest = DeploymentManifest.FetchLatestDeploymentManifest(new Uri(productManifestUriPath));
                    if (latestDeploymentManifest != null)
                    {
                        break;
                    }
                    Thread.Sleep(delayBetweenDownloadRetries);
                }
                if (latestDeploymentManifest == null)
                {
                    setLatestError("Could not fetch version deployment manifest, url: " + productManifestUriPath);
                    return null;
                }
            }
            latestDeploymentManifest.LoadApplicationManifest(null);

            // Clean the download of previoud non-completed downloads
            string prevInDownloadVersion = versionFetchInfo.GetValue(productName, inDownloadEntryname, string.Empty);
            if (prevInDownloadVersion != string.Empty)
            {
                if (prevInDownloadVersion != latestDeploymentManifest.CurrentPublishedVersion.ToString())
                {
                    removeVersionFolder(prevInDownloadVersion);
                }
                else if (verifyDownloadedGroup(latestDeploymentManifest.ApplicationManifest.Groups["Mandatory"]))
                {
                    // download of this version was previouslt completed
                    SaveManifests(latestDeploymentManifest);
                    return latestDeploymentManifest;
                }
            }

            // Recorded before any file is fetched, so an interruption from here on is found and
            // handled by the check above on the next call.
            versionFetchInfo.SetValue(productName, inDownloadEntryname, latestDeploymentManifest.CurrentPublishedVersion.ToString());
            // A full download counts every file toward the progress total, otherwise only
            // mandatory files; only mandatory files are fetched here either way.
            long downloadSize = getDownloadSize(fullDownload ? latestDeploymentManifest.ApplicationManifest.DownloadableFiles : latestDeploymentManifest.ApplicationManifest.MandatoryDownloadableFiles);
            updateNotifier.NotifyTotalUpdateSize(downloadSize);
            updateNotifier.BeginUpdate();

            // When canceled before this point, the manifest is returned without fetching or
            // saving, and callers check canceled themselves.
            if (!canceled)
            {
                currentState = "Mandatory Files Fetch";
                if (!fetchMandatoryFiles(latestDeploymentManifest.ApplicationManifest, updateNotifier))
                {
                    if (canceled)
                    {
                        return null;
                    }
                    throw new Exception("Could not fetch installation mandatory files!");
                }
                // Manifests are saved only after all mandatory files arrived, so a saved manifest
                // marks a usable version folder.
                SaveManifests(latestDeploymentManifest);
            }
            return latestDeploymentManifest;
        }

        public void startApplication(DeploymentManifest deploymentManifest)
        {
            startApplication(deploymentManifest.ApplicationManifest, new string[0]);
        }

        // --------------------------------------------------------------------------------------------
        public static DeploymentManifest startApplication(string[] args)
        {
            DeploymentManifest deploymentManifest = loadCurrentVersionDeploymentManifest(new EmptyLogger());
            if (deploymentManifest == null)
            {
                return null;
            }
            deploymentManifest.LoadApplicationManifest(activeVersionPath);
            startApplication(deploymentManifest.ApplicationManifest, args);
            return deploymentManifest;
        }

        public static void startApplication(ApplicationManifest appManifest, string[] args)
        {
            try
            {
                // Runs the entry point from the active folder; a failure to start is reported and
                // not rethrown.
                appManifest.EntryPoint.Run(activeVersionPath, args);
            }

            catch (Exception ex)
            {
                ErrorHandler.handleQuietException(ex);
            }
        }

        // --------------------------------------------------------------------------------------------
        private void switchActiveVersion(string newVersion)
        {
            string oldVersion = currentVersion;
            string activeOldPath = activeVersionBasePath + ".old.tmp";
            string activeNewPath = activeVersionBasePath + ".new.tmp";
            try
            {
                currentState = "Swaping Versions";
                // Leftovers of an interrupted earlier swap are removed first; if that fails, the
                // outer catch records the error and nothing is swapped.
                if (Directory.Exists(activeOldPath))
                {
                    Directory.Delete(activeOldPath, true);
                }
                if (Directory.Exists(activeNewPath))
                {
                    Directory.Delete(activeNewPath, true);
                }
                try
                {
                    deployVersion(getVersionBasePath(readyVersion), activeNewPath);
                    Directory.Move(activeVersionBasePath, activeOldPath);
                    Directory.Move(activeNewPath, activeVersionBasePath);
                    // Order: Ready is cleared, the new version's folder becomes the download
                    // source for reused files, and the install config and the Current entry get
                    // the new version.
                    versionFetchInfo.RemoveEntry(productName, readyVersionEntryname);
                    previousVersionFolder = getVersionPath(readyVersion);
                    readyVersion = null;
                    updateInstallConfigVersion(newVersion);
                    versionFetchInfo.SetValue(productName, currentVersionEntryname, newVersion);
                    currentVersion = newVersion;
                    try
                    {
                        // currentVersion already holds the new version here, so
                        // removeVersionFolder accepts deleting the old version's folder; cleanup
                        // failures are ignored because the swap itself is done.
                        removeVersionFolder(oldVersion);
                        Directory.Delete(activeOldPath, true);
                    }
                    catch { }
                }
                catch (Exception ex)
                {
                    setLatestError("Failed to deploy new version");
                    // If the failure came before the first rename, no ".old.tmp" exists and the
                    // active folder was never touched.
                    if (Directory.Exists(activeNewPath))
                    {
                        Directory.Delete(activeNewPath, true);
                    }
                    if (Directory.Exists(activeOldPath))
                    {
                        // After both moves the new version stands in the way of the old one.
                        if (Directory.Exists(activeVersionBasePath))
                        {
                            Directory.Delete(activeVersionBasePath, true);
                        }
                        Directory.Move(activeOldPath, activeVersionBasePath);
                    }
                    ErrorHandler.handleQuietException(ex);
                }
            }
            catch
            {
                setLatestError("Failed to deploy new version - could not remove old version");
            }
            finally
            {
                currentState = "Idle";
            }
        }
        // --------------------------------------------------------------------------------------------
        private void setLatestError(string msg)
        {
            // The timestamp uses the invariant culture, so the text does not depend on machine
            // settings.
            latestError = DateTime.Now.ToString(CultureInfo.InvariantCulture) + ": " + msg;
        }

        private static DeploymentManifest loadCurrentVersionDeploymentManifest(ILog log)
        {
            // Reads the deployment manifest that SaveManifests wrote into the version folder and
            // deployVersion copied into the active base folder.
            return DeploymentManifest.LoadLocalDeploymentManifest(log, activeVersionBasePath, LocalDeploymentManifestFilename);
        }

        /// <summary>
        /// The application manifest goes into the version's inner folder, named after its assembly
        /// identity; the deployment manifest goes into the version base folder.
        /// </summary>
        private static void SaveManifests(DeploymentManifest deploymentManifest)
        {
            string version = deploymentManifest.CurrentPublishedVersion.ToString();
            string versionBasePath = getVersionBasePath(version);
            string versionPath = getVersionPath(version);
            deploymentManifest.ApplicationManifest.Save(Path.Combine(versionPath, deploymentManifest.ApplicationManifest.AssemblyIdentity.Name + ".manifest"));
            deploymentManifest.Save(Path.Combine(versionBasePath, LocalDeploymentManifestFilename));
        }
        // --------------------------------------------------------------------------------------------
        public bool initFetcher()
        {
            // Must run before run or fetchNewInstall, since both rely on currentVersion,
            // readyVersion and previousVersionFolder loaded here. Returns true when no current
            // version is recorded.
            currentVersion = versionFetchInfo.GetValue(productName, currentVersionEntryname, null);
            readyVersion = versionFetchInfo.GetValue(productName, readyVersionEntryname, null);
            bool isFreshInstall = currentVersion == null;
            previousVersionFolder = isFreshInstall ? null : getVersionPath(currentVersion);
            return isFreshInstall;
        }
        // --------------------------------------------------------------------------------------------
        public string fetchNewInstall(IUpdateNotifier updateNotifier)
        {
            // Only mandatory files are fetched for a first install; optional groups are left to
            // run.
            DeploymentManifest latestDeploymentManifest = beginVersionDownload(null, updateNotifier, false);
            if (canceled)
            {
                return null;
            }
            if (latestDeploymentManifest == null)
            {
                // A null manifest means the download failed without cancel; the exception lets the
                // caller retry.
                throw new Exception(); // retry.
            }

            currentState = "Init - Fetching Manifest";


            // The repository starts with only the mandatory group marked, so run downloads every
            // optional group afterward.
            groupRepository = new DownloadGroupsRepository(getVersionPath(latestDeploymentManifest));
            groupRepository.markGroupAsDownloaded("Mandatory");
            deployVersion(latestDeploymentManifest);

            string version = latestDeploymentManifest.CurrentPublishedVersion.ToString();
            // The In Download entry stays set; run removes it once it finds that version active.
            versionFetchInfo.SetValue(productName, currentVersionEntryname, version);
            previousVersionFolder = getVersionPath(latestDeploymentManifest.CurrentPublishedVersion.ToString());

            if (!Directory.Exists(appDataFolder))
            {
                Directory.CreateDirectory(appDataFolder);
            }
            return version;
        }
        // --------------------------------------------------------------------------------------------
        public void run(bool checkForUpdates, bool runApp)
        {
            DeploymentManifest currentDeploymentManifest = null;
            // Optional groups are finished during this run only when the app is started and no
            // upgrade is pending; in that case the mandatory files of the active folder are also
            // checked and copied again where needed.
            bool continueOptionalGroupsDownload = runApp && readyVersion == null;
            bool anyChangesWhileDownloadingUpgrade = false;
            bool secondTry = false;

            // A version marked Ready by an earlier run is swapped in before the active manifests
            // are loaded.
            if (readyVersion != null)
            {
                switchActiveVersion(readyVersion);              
            }           

            // At most two attempts: after the first failure fullRecovery wipes every version and
            // installs again; a second failure gives up with no manifest, so neither the app nor
            // the group downloads start.
            while (true)
            {
                try
                {
                    currentDeploymentManifest = loadCurrentVersionDeploymentManifest(log);
                    currentDeploymentManifest.LoadApplicationManifest(activeVersionPath);
                    if (continueOptionalGroupsDownload)
                    {
                        verifyDeployedFiles(currentDeploymentManifest.ApplicationManifest.MandatoryDownloadableFiles);
                    }
                    currentVersion = currentDeploymentManifest.CurrentPublishedVersion.ToString();
                    // Keeps the repository fetchNewInstall created for a fresh install instead of
                    // opening it again.
                    if (groupRepository == null)
                    {
                        groupRepository = new DownloadGroupsRepository(getVersionPath(currentDeploymentManifest));
                    }
                    break;
                }
                catch (Exception ex)
                {
                    ErrorHandler.handleQuietException(ex);
                    if (secondTry)
                    {
                        // Without a loaded manifest there is no app to start or complete.
                        currentDeploymentManifest = null;
                        break;
                    }
                    secondTry = true;
                    fullRecovery();
                }
            }


            if (runApp && currentDeploymentManifest != null)
            {
                startApplication(currentDeploymentManifest);
            }

            // Up to 12*60 = 720 passes with 5 s between them, about one hour. Each pass retries
            // the optional groups and stops once fetchAllOptionalGroups returns true.
            for(int i=0; currentDeploymentManifest != null && i<12*60; ++i)
            {
                // The flag ends up true only when the last pass still failed, which makes the
                // periodic loop keep retrying the groups.
                anyChangesWhileDownloadingUpgrade =! fetchAllOptionalGroups(currentDeploymentManifest.ApplicationManifest, groupRepository, new EmptyUpdateNotifier(), true);
                if(!anyChangesWhileDownloadingUpgrade)
                {
                    break;
                }
                Thread.Sleep(5000);
            }
            // References are dropped before the endless periodic loop so the manifests can be
            // collected.
            groupRepository = null;
            currentDeploymentManifest = null;
            GC.Collect();

            // The version downloaded last is now the active one, so its In Download entry is no
            // longer needed.
            if (currentVersion == versionFetchInfo.GetValue(productName, inDownloadEntryname, string.Empty))
            {
                versionFetchInfo.RemoveEntry(productName, inDownloadEntryname);
            }

            if (!checkForUpdates)
            {
                return;
            }
            // Never returns: checks repeat forever on this thread.
            checkForUpdatesPeriodicly(anyChangesWhileDownloadingUpgrade);
        }
        // --------------------------------------------------------------------------------------------
        public void checkUpgradeNow()
        {
            checkForUpdatesAutoEvent.Set();
        }

        private void checkForUpdatesPeriodicly(bool continueOptionalGroupsDownload)
        {
            // The first check waits versionCheckDueTime, later ones versionCheckPeriod;
            // checkUpgradeNow ends any wait early. Optional groups left unfinished by run are
            // retried before each check until one attempt succeeds.
            int timeout = versionCheckDueTime;
            while (true)
            {
                // Wait for first due time / then repeated every period
                currentState = "Idle";
                checkForUpdatesAutoEvent.WaitOne(timeout);
                currentState = "Installer - checking current version state";
                if (continueOptionalGroupsDownload)
                {
                    continueOptionalGroupsDownload = !continueFetchAllOptionalGroups();                    
                }
                checkForUpdates();
                GC.Collect();
                timeout = versionCheckPeriod;
            }
       
        }
        // --------------------------------------------------------------------------------------------
        private void checkForUpdates()
        {
            try
            {
                currentState = "Installer - Check For Update";
                DeploymentManifest latestDeploymentManifest = DeploymentManifest.FetchLatestDeploymentManifest(new Uri(productManifestUriPath));

                // Same version as the active one: the folder of any interrupted download is
                // deleted; removeVersionFolder refuses when that entry names the active version,
                // so only the entry is dropped then.
                if (latestDeploymentManifest.CurrentPublishedVersion.ToString() == currentVersion)
                {
                    // Remove stale folders.
                    string inDownloadVersion = versionFetchInfo.GetValue(productName, inDownloadEntryname, string.Empty);
                    if (inDownloadVersion != string.Empty)
                    {
                        removeVersionFolder(inDownloadVersion);
                        versionFetchInfo.RemoveEntry(productName, inDownloadEntryname);
                    }
                    return;
                }
                currentState = "Upgrade - Fetching Manifest";
                EmptyUpdateNotifier notifier = new EmptyUpdateNotifier();
                notifier.ProgressChanged += delegate(object sender, DownloadProgress args)
                {
                    this.backgroundDownloadProgress = notifier.getTotalProgressPercentage(args);
                };
                // Does the mandatory part; a null result means the manifest could not be loaded or
                // the download was canceled.
                DeploymentManifest newDeploymentManifest = beginVersionDownload(latestDeploymentManifest, notifier, true);
                if (newDeploymentManifest == null)
                {
                    return;
                }

                DownloadGroupsRepository groupRepository = new DownloadGroupsRepository(getVersionPath(latestDeploymentManifest));

                currentState = "Upgrade - Optional Group Fetch";
                // immediateDeploy false keeps the groups in the new version's folder; they reach
                // the active folder when switchActiveVersion copies the whole version.
                if(!fetchAllOptionalGroups(latestDeploymentManifest.ApplicationManifest, groupRepository, notifier, false))
                {
                    return;
                }

                string newReadyVersion = latestDeploymentManifest.CurrentPublishedVersion.ToString();
                string oldReadyVersion = versionFetchInfo.GetValue(productName, readyVersionEntryname, string.Empty);

                // In Download becomes Ready only after every group succeeded; an older Ready
                // version that differs is deleted, as it can no longer be switched to.
                versionFetchInfo.RemoveEntry(productName, inDownloadEntryname);
                versionFetchInfo.SetValue(productName, readyVersionEntryname, newReadyVersion);
                readyVersion = newReadyVersion;

                if (oldReadyVersion != string.Empty && oldReadyVersion != newReadyVersion)
                {
                    removeVersionFolder(oldReadyVersion);
                }
            }
            catch (Exception ex)
            {
                setLatestError("Update fetch failed: " + ex.Message);
                ErrorHandler.handleQuietException(ex);
            }
            backgroundDownloadProgress = 0;
        }

        /// <summary>
        /// Order: delete every version folder except AppData, delete the fetch-info file, reload
        /// the now empty state, download a fresh install, then write its version to the install
        /// config.
        /// </summary>
        private void fullRecovery()
        {
            LogReporter.reportErrorParallel("Full recovery activated!");
            removeAllVersionFolders();
            removeVersionFetchInfo();
            initFetcher();
            string newVersion = fetchNewInstall(new EmptyUpdateNotifier());
            updateInstallConfigVersion(newVersion);
        }

        /// <summary>
        /// Deletes each subfolder of the repository except AppData; a folder that cannot be deleted
        /// is reported and the others are still removed.
        /// </summary>
        private static void removeAllVersionFolders()
        {
            try
            {
                if (!Directory.Exists(VersionRepositoryFolder))
                {
                    return;
                }
                string[] existingFolders = Directory.GetDirectories(VersionRepositoryFolder);
                foreach (string folder in existingFolders)
                {
                    try
                    {
                        // GetDirectories returns paths built on VersionRepositoryFolder, the same
                        // base appDataFolder is built on, so a plain string comparison finds the
                        // AppData folder.
                        if (folder != appDataFolder)
                        {
                            Directory.Delete(folder, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorHandler.handleQuietException(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleQuietException(ex);
            }
        }

        private static void removeVersionFetchInfo()
        {
            try
            {
                File.Delete(versionFetchInfoPath);
            }
            catch (Exception ex)
            {
                ErrorHandler.handleQuietException(ex);
            }
        }
    }

}
