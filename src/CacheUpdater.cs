/*
 * Downloads application versions into per-version folders under an app-data root, copies the
 * active version into a staging folder, and promotes a downloaded version on a later run.
 * LoadState reads the current and pending versions from Store, so it must run before RunUpdate;
 * DownloadVersion handles a first install. RunUpdate applies any pending version, finishes
 * downloading the staged package's groups, and can then enter RunUpdateLoop. That loop
 * periodically calls CheckForUpdates, which downloads a newer remote version into its own folder
 * and records it as pending for the next RunUpdate. Store entries, currentVersion, pendingVersion,
 * downloadDirectory and CancelRequested are shared across these steps, and Cancel may be called
 * from another thread.
 */
using System;
using System.Collections.Generic;
using System.Deployment.Application;
using System.IO;
using System.Security.Policy;
using System.Windows.Forms;

public sealed partial class CacheUpdater
{
	/// <summary>
	/// Tracker for the current package path; RunUpdate creates it if DownloadVersion has not, and
	/// clears it once the group downloads finish.
	/// </summary>
	private FileTracker fileTracker;

	public KeyValueStore Store;

	/// <summary>
	/// Folder that DownloadItem points each downloader at; LoadState leaves it null when no current
	/// version is stored.
	/// </summary>
	private string downloadDirectory;

	private string currentVersion;

	/// <summary>
	/// Version that CheckForUpdates has fully downloaded, waiting for RunUpdate to move it into
	/// staging.
	/// </summary>
	private string pendingVersion;

	public bool CancelRequested;

	public int FailureCount;

	/// <summary>
	/// Published by DownloadItem so that Cancel, possibly on another thread, can reach the running
	/// download.
	/// </summary>
	private FileDownloader activeDownloader;

	private ILogSink updateSource = new UpdateSource();

	public string Status = StringDecoder.DecodeString(-1107250713);

	public string LastError = string.Empty;

	/// <summary>
	/// Auto-reset, so each Set releases one wait in RunUpdateLoop and then closes again.
	/// </summary>
	private System.Threading.AutoResetEvent wakeUpEvent = new System.Threading.AutoResetEvent(false);

	public CacheUpdater()
	{
		Store = OpenStore();
	}

	private static KeyValueStore OpenStore()
	{
		return new KeyValueStore(Path.Combine(GetBaseDirectory(), StringDecoder.DecodeString(-1107250736)));
	}

	public static bool HasStoredVersion()
	{
		try
		{
			KeyValueStore store = OpenStore();
			// True only when the store call returns a non-null value; any exception, including a
			// failure to open the store, gives false.
			return !(store.__n3ad9f4d44e2079c7f2b4ac10(StringDecoder.DecodeString(-1107250739), StringDecoder.DecodeString(-1107249610), (string)null) == null);
		}
		catch
		{
			return false;
		}
	}

	public static string ReadPendingVersion()
	{
		try
		{
			KeyValueStore store = OpenStore();
			return store.__n3ad9f4d44e2079c7f2b4ac10(StringDecoder.DecodeString(-1107250739), StringDecoder.DecodeString(-1107249610), string.Empty);
		}
		catch
		{
			return string.Empty;
		}
	}

	public static string ReadStagedPath()
	{
		try
		{
			KeyValueStore store = OpenStore();
			return store.__n3ad9f4d44e2079c7f2b4ac10(StringDecoder.DecodeString(-1107250739), StringDecoder.DecodeString(-1107249630), string.Empty);
		}
		catch
		{
			return string.Empty;
		}
	}

	public static bool IsTrackedFile(string s)
	{
		FileTracker tracker = new FileTracker(GetStagingDataPath());
		return tracker.aas(s);
	}

	public static string ToFolderKey(string fileName)
	{
		string text = StringDecoder.DecodeString(-1107249644);
		// Replaces every dot with an underscore after the prefix, so "a.b.c" gets "a_b_c"
		// appended.
		return text + fileName.Replace('.', '_');
	}

	public static string GetBaseDirectory()
	{
		return AppDataPaths.et();
	}

	public static string GetRootDirectory()
	{
		return Path.Combine(GetBaseDirectory(), StringDecoder.DecodeString(-1107250739));
	}

	public static string GetPackageDirectory(ApplicationSource source)
	{
		string version = source.abo().ToString();
		return GetVersionPath(version);
	}

	public static string GetVersionPath(string version)
	{
		return Path.Combine(GetRootDirectory(), version);
	}

	public static string GetPackagePath(ApplicationSource source)
	{
		return GetVersionDataPath(source.abo().ToString());
	}

	public static string GetVersionDataPath(string version)
	{
		return Path.Combine(GetVersionPath(version), StringDecoder.DecodeString(-1107249578));
	}

	public static string GetStagingDirectory()
	{
		return Path.Combine(GetRootDirectory(), StringDecoder.DecodeString(-1107249586));
	}

	public static string GetStagingDataPath()
	{
		return Path.Combine(GetStagingDirectory(), StringDecoder.DecodeString(-1107249578));
	}

	public static string GetBackupDirectory()
	{
		return Path.Combine(GetRootDirectory(), StringDecoder.DecodeString(-1107249502));
	}

	public static string GetBackupStorePath()
	{
		return Path.Combine(GetBackupDirectory(), StringDecoder.DecodeString(-1107249520));
	}

	public static string GetStagedFilePath(CatalogItem item)
	{
		// The staged copy uses the item's file name with the suffix removed, which is the name
		// CopyDirectory and CopyGroupToStaging write.
		return Path.Combine(GetStagingDataPath(), TrimSuffix(item.GetFileName(), StringDecoder.DecodeString(-1107247857)));
	}

	public static void RecordInstalledVersion(string app)
	{
		// Delegates to SaveInstallState with the fixed count 4.
		SaveInstallState(app, 4);
	}

	public static void SaveInstallState(string app, int successCount)
	{
		// Writes two entries to a separate store under the backup folder; exceptions are logged
		// and swallowed so the caller carries on.
		try
		{
			KeyValueStore store = new KeyValueStore(GetBackupStorePath());
			store.__n02225c0ffd5b31374ab8da2d(StringDecoder.DecodeString(-1107249528), StringDecoder.DecodeString(-1107249411), app);
			store.__n02225c0ffd5b31374ab8da2d(StringDecoder.DecodeString(-1107249528), StringDecoder.DecodeString(-1107249429), successCount);
		}
		catch (Exception ex)
		{
			ErrorLogger.pr(ex);
		}
	}

	public void Cancel()
	{
		// The flag is set before the abort attempt, so the loops in DownloadItems and
		// DownloadItemWithRetry still stop even if aborting throws.
		CancelRequested = true;
		try
		{
			if (activeDownloader != null)
			{
				activeDownloader.aaz();
			}
		}
		catch
		{
		}
	}

	private bool DownloadItem(CatalogItem item, IProgressSink progress)
	{
		FileDownloader downloader = item.__nabb9cdf3ed3dc2c566b07c3e();
		downloader.qy(downloadDirectory);
		// Set only for the duration of the download and cleared once it returns.
		activeDownloader = downloader;
		bool result = downloader.qs(progress);
		activeDownloader = null;
		return result;
	}

	private bool DownloadItems(IEnumerable<CatalogItem> list, IProgressSink progress)
	{
		// Stops at the first failure and keeps the failing file name in LastError; a cancel
		// returns false without setting an error.
		foreach (CatalogItem item in list)
		{
			if (CancelRequested)
			{
				return false;
			}
			if (!DownloadItemWithRetry(item, progress))
			{
				SetLastError(StringDecoder.DecodeString(-1107249449) + item.GetFileName());
				return false;
			}
		}
		return true;
	}

	private bool DownloadItemWithRetry(CatalogItem item, IProgressSink progress)
	{
		// Up to five attempts. Every failed attempt that is not cancelled is followed by a 2 s
		// pause, the fifth included, so a file that always fails costs about 10 s of waiting.
		for (int i = 0; i < 5; i++)
		{
			if (DownloadItem(item, progress))
			{
				return true;
			}
			if (CancelRequested)
			{
				break;
			}
			System.Threading.Thread.Sleep(2000);
		}
		return false;
	}

	private bool DownloadGroup(PackageGroup group, IProgressSink progress)
	{
		return DownloadItems(group.Enumerate(), progress);
	}

	private bool DownloadAll(CatalogItems items, IProgressSink progress)
	{
		return DownloadItems(items.re(), progress);
	}

	private bool SyncStagedPackage()
	{
		ApplicationSource source = LoadStagedSource(updateSource);
		source.RedirectAll(GetStagingDataPath());
		FileTracker tracker = new FileTracker(GetPackagePath(source));
		// Uses the staged manifest rebased onto the staging data folder, and checkIfExists true so
		// completed groups are also copied into staging.
		return DownloadMissingGroups(source.Request(), tracker, new ProgressReporter(), checkIfExists: true);
	}

	private bool DownloadMissingGroups(CatalogItems version, FileTracker fileSetup, IProgressSink progress, bool checkIfExists)
	{
		bool flag = false;
		foreach (KeyValuePair<string, PackageGroup> file in version.abe())
		{
			// One fixed group key is always skipped. A group is also skipped when the tracker
			// knows it and every item already exists with the expected size.
			if (file.Key == StringDecoder.DecodeString(-1107248016) || (fileSetup.aas(file.Key) && IsGroupComplete(file.Value)))
			{
				continue;
			}
			// The status prefix depends on checkIfExists, followed by a separator and the group
			// key.
			Status = (checkIfExists ? StringDecoder.DecodeString(-1107250713) : StringDecoder.DecodeString(-1107249359)) + StringDecoder.DecodeString(-1107249345) + file.Key;
			// Returns on the first failed group and leaves later groups for the next call;
			// RunUpdate calls this again every 5 s.
			if (!DownloadGroup(file.Value, progress))
			{
				return false;
			}
			fileSetup.pn(file.Key);
			if (checkIfExists)
			{
				CopyGroupToStaging(file.Value);
				// After copying into staging, aar decides whether the final wait loop below is
				// needed; only the value from the last downloaded group counts.
				flag = !fileSetup.aar();
			}
			System.GC.Collect();
		}
		if (flag)
		{
			Random random = new Random();
			// Polls aar with random pauses of 50 to 999 ms until it returns true.
			for (; flag; flag = !fileSetup.aar())
			{
				System.Threading.Thread.Sleep(random.Next(50, 1000));
			}
		}
		return true;
	}

	private bool NeedsDownload(CatalogItem item, bool checkIfEncrypted)
	{
		// With checkIfEncrypted the staged copy is checked, otherwise the path the item itself
		// reports.
		string fileName = (checkIfEncrypted ? GetStagedFilePath(item) : item.__nabb9cdf3ed3dc2c566b07c3e());
		if (!File.Exists(fileName))
		{
			return true;
		}
		// long.MinValue as the size turns off the length check, so only the file's existence
		// counts.
		if (item.__nabb9cdf3ed3dc2c566b07c3e() != long.MinValue)
		{
			FileInfo fileInfo = new FileInfo(fileName);
			if (fileInfo.Length != item.__nabb9cdf3ed3dc2c566b07c3e())
			{
				return true;
			}
		}
		return false;
	}

	private void RefreshItem(CatalogItem item)
	{
		// Fetches only items whose staged copy is missing or has the wrong length.
		if (NeedsDownload(item, checkIfEncrypted: true))
		{
			FileDownloader.qs(item);
		}
	}

	private void RefreshItems(IEnumerable<CatalogItem> files)
	{
		foreach (CatalogItem file in files)
		{
			RefreshItem(file);
		}
	}

	private void RefreshGroup(PackageGroup version)
	{
		RefreshItems(version.Enumerate());
	}

	private bool IsGroupComplete(PackageGroup version)
	{
		// Checks the item's own path, not the staged copy, so a group counts as complete even
		// before it is copied into staging.
		foreach (PackageItem item in version.Items)
		{
			if (NeedsDownload(item, checkIfEncrypted: false))
			{
				return false;
			}
		}
		return true;
	}

	public static string TrimSuffix(string str, string charsToRemove)
	{
		// Example: TrimSuffix("file.bin.tmp", ".tmp") gives "file.bin". A null input or suffix, or
		// a non-matching end, returns str unchanged.
		if (str != null && charsToRemove != null && str.EndsWith(charsToRemove))
		{
			return str.Substring(0, str.Length - charsToRemove.Length);
		}
		return str;
	}

	/// <summary>
	/// Recursively copies source\sourceRelativeDir into destBaseDir\sourceRelativeDir, overwriting
	/// existing files and trimming encStr from every copied file name.
	/// </summary>
	private void CopyDirectory(string source, string sourceRelativeDir, string destBaseDir, string[] sourceRelativeFilePatternsToSkip, string encStr)
	{
		string path = Path.Combine(destBaseDir, sourceRelativeDir);
		if (!Directory.Exists(path))
		{
			Directory.CreateDirectory(path);
		}
		string path2 = Path.Combine(source, sourceRelativeDir);
		string[] directories = Directory.GetDirectories(path2);
		string[] files = Directory.GetFiles(path2);
		List<string> list = new List<string>();
		string[] array = sourceRelativeFilePatternsToSkip;
		foreach (string fileName in array)
		{
			// Skip patterns are resolved from the source root, not from the current subfolder, and
			// may contain wildcards in the file part.
			string path3 = Path.Combine(source, Path.GetDirectoryName(fileName));
			string[] files2 = Directory.GetFiles(path3, Path.GetFileName(fileName));
			foreach (string text in files2)
			{
				list.Add(text);
			}
		}
		array = files;
		foreach (string path4 in array)
		{
			// Exclusion compares full paths exactly, so a matched file is skipped at any recursion
			// depth.
			if (!list.Contains(path4))
			{
				string fileName2 = TrimSuffix(Path.GetFileName(path4), encStr);
				string destFileName = Path.Combine(path, fileName2);
				File.Copy(path4, destFileName, overwrite: true);
			}
		}
		array = directories;
		foreach (string directoryName in array)
		{
			// GetDirectories returns paths built on source, so dropping source plus one separator
			// character leaves the path relative to source for the recursive call.
			CopyDirectory(source, directoryName.Substring(source.Length + 1), destBaseDir, sourceRelativeFilePatternsToSkip, encStr);
		}
	}

	private void CopyToDirectory(string v, string destinationBaseDirectory)
	{
		// No exclusions; the same suffix that GetStagedFilePath trims is removed from every copied
		// name.
		CopyDirectory(v, string.Empty, destinationBaseDirectory, new string[0], StringDecoder.DecodeString(-1107247857));
	}

	private void StagePackage(ApplicationSource source)
	{
		CopyToDirectory(GetPackageDirectory(source), GetStagingDirectory());
	}

	private void StageVersion(string v)
	{
		CopyToDirectory(GetVersionPath(v), GetStagingDirectory());
	}

	private void CopyGroupToStaging(PackageGroup v)
	{
		bool flag = false;
		foreach (PackageItem item in v.Items)
		{
			// Retries each file every 500 ms until the copy succeeds, with no limit. Only the
			// first exception for the whole group is logged, which keeps a locked file from
			// flooding the log.
			while (true)
			{
				try
				{
					File.Copy(item.CombinePath(), GetStagedFilePath(item), overwrite: true);
					break;
				}
				catch (Exception ex)
				{
					if (!flag)
					{
						flag = true;
						ErrorLogger.pr(ex);
					}
				}
				System.Threading.Thread.Sleep(500);
			}
		}
	}

	private void DeleteVersion(string v)
	{
		// Never deletes the folder of the version in use; the attempt is logged instead.
		if (v == currentVersion)
		{
			ErrorLogger.pr(new Exception(StringDecoder.DecodeString(-1107249377)));
			return;
		}
		try
		{
			// Removes the whole version folder recursively; failures, such as files still in use,
			// are only logged.
			Directory.Delete(GetVersionPath(v), recursive: true);
		}
		catch (Exception ex)
		{
			ErrorLogger.pr(ex);
		}
	}

	private long SumSizes(IEnumerable<CatalogItem> list)
	{
		long num = 0L;
		foreach (CatalogItem item in list)
		{
			// The total is handed to the progress sink in DownloadPackage.
			num += item.__nabb9cdf3ed3dc2c566b07c3e();
		}
		return num;
	}

	private ApplicationSource DownloadPackage(ApplicationSource latestVersion, IProgressSink progress, bool checkDownloadAvailability)
	{
		if (latestVersion == null)
		{
			// Without a given source, the remote manifest is tried up to five times, 2 s apart.
			for (int i = 0; i < 5; i++)
			{
				latestVersion = ApplicationSource.FromUri(new Uri(StringDecoder.DecodeString(-1107249308)));
				if (latestVersion != null)
				{
					break;
				}
				System.Threading.Thread.Sleep(2000);
			}
			if (latestVersion == null)
			{
				SetLastError(StringDecoder.DecodeString(-1107249247));
				return null;
			}
		}
		latestVersion.RedirectAll(null);
		// The entry ReadStagedPath reads holds the version whose download was last started.
		string text = Store.__n3ad9f4d44e2079c7f2b4ac10(StringDecoder.DecodeString(-1107250739), StringDecoder.DecodeString(-1107249630), string.Empty);
		if (text != string.Empty)
		{
			// A leftover folder from a different version is deleted. If it is the same version and
			// the one fixed group is complete, the manifests are saved and the download is
			// skipped.
			if (text != latestVersion.abo().ToString())
			{
				DeleteVersion(text);
			}
			else if (IsGroupComplete(latestVersion.Request().abe()[StringDecoder.DecodeString(-1107248016)]))
			{
				SaveManifests(latestVersion);
				return latestVersion;
			}
		}
		// Recorded before downloading, so an interrupted download is found and cleaned up on a
		// later call.
		Store.__n02225c0ffd5b31374ab8da2d(StringDecoder.DecodeString(-1107250739), StringDecoder.DecodeString(-1107249630), latestVersion.abo().ToString());
		// CheckForUpdates sizes progress from abf, while DownloadVersion uses every item from re.
		long num = SumSizes(checkDownloadAvailability ? latestVersion.Request().abf() : latestVersion.Request().re());
		progress.__n2834dc8efe6b3a332678ff43(num);
		progress.__n5bb5812f6b8346971f81ea11();
		if (!CancelRequested)
		{
			Status = StringDecoder.DecodeString(-1107249204);
			if (!DownloadAll(latestVersion.Request(), progress))
			{
				if (!CancelRequested)
				{
					// A failure that was not caused by Cancel is raised as an exception; a
					// cancelled download returns null instead.
					throw new Exception(StringDecoder.DecodeString(-1107250136));
				}
				return null;
			}
			SaveManifests(latestVersion);
		}
		return latestVersion;
	}

	public void PrepareForDownload(ApplicationSource latestVersion)
	{
		SaveExclusions(latestVersion.Request(), new string[0]);
	}

	public static ApplicationSource FetchLatestPackage(string[] argv)
	{
		ApplicationSource source = LoadStagedSource(new UpdateSource());
		if (source == null)
		{
			return null;
		}
		source.RedirectAll(GetStagingDataPath());
		SaveExclusions(source.Request(), argv);
		return source;
	}

	public static void SaveExclusions(CatalogItems av, string[] argv)
	{
		try
		{
			string text = GetStagingDataPath();
			// Exceptions are logged and swallowed, so callers continue even if nothing was
			// written.
			av.rd().vw(text, argv);
		}
		catch (Exception ex)
		{
			ErrorLogger.pr(ex);
		}
	}

	private void ApplyPendingVersion(string legacyRoot)
	{
		string text = currentVersion;
		// Staging is moved aside to a sibling folder so it can be restored if building the new
		// staging fails.
		string text2 = GetStagingDirectory() + StringDecoder.DecodeString(-1107250052);
		try
		{
			Status = StringDecoder.DecodeString(-1107250071);
			if (Directory.Exists(text2))
			{
				Directory.Delete(text2, recursive: true);
			}
			Directory.Move(GetStagingDirectory(), text2);
			try
			{
				StageVersion(pendingVersion);
				// The parameter is the pending version (RunUpdate passes pendingVersion), which
				// becomes the current version.
				currentVersion = legacyRoot;
				downloadDirectory = GetVersionDataPath(pendingVersion);
				Store.__n02225c0ffd5b31374ab8da2d(StringDecoder.DecodeString(-1107250739), StringDecoder.DecodeString(-1107250082), legacyRoot);
				Store.__n02225c0ffd5b31374ab8da2d(StringDecoder.DecodeString(-1107250739), StringDecoder.DecodeString(-1107249610));
				RecordInstalledVersion(legacyRoot);
				// Deletes the previous version's folder; text still holds the value currentVersion
				// had before this method changed it.
				DeleteVersion(text);
				pendingVersion = null;
				try
				{
					Directory.Delete(text2, recursive: true);
				}
				catch
				{
				}
			}
			catch (Exception ex)
			{
				SetLastError(StringDecoder.DecodeString(-1107250100));
				// StageVersion may have filled staging in part, and the move back needs it gone.
				if (Directory.Exists(GetStagingDirectory()))
				{
					Directory.Delete(GetStagingDirectory(), recursive: true);
				}
				Directory.Move(text2, GetStagingDirectory());
				ErrorLogger.pr(ex);
			}
		}
		catch
		{
			// Reached when the aside folder cannot be deleted or staging cannot be moved; staging
			// is then left as it was.
			SetLastError(StringDecoder.DecodeString(-1107250031));
		}
		finally
		{
			// Runs on every path, so the status never stays on the apply message.
			Status = StringDecoder.DecodeString(-1107249965);
		}
	}

	private void SetLastError(string v)
	{
		// The timestamp uses the invariant culture, so the text does not change with the machine's
		// locale.
		LastError = DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture) + StringDecoder.DecodeString(-1107260556) + v;
	}

	private static ApplicationSource LoadStagedSource(ILogSink dep)
	{
		// Loads the manifest file from the staging folder; callers check for a null result.
		return ApplicationSource.FromLocalFile(dep, GetStagingDirectory(), StringDecoder.DecodeString(-1107249956));
	}

	private static void SaveManifests(ApplicationSource latestVersion)
	{
		string version = latestVersion.abo().ToString();
		string dir = GetVersionPath(version);
		string destDir = GetVersionDataPath(version);
		// Passes the request object a path inside the version data folder and the source a path
		// directly in the version folder.
		latestVersion.Request().__n994cc19009a98cad8da35da6(Path.Combine(destDir, latestVersion.Request().abn().ry() + StringDecoder.DecodeString(-1107249872)));
		latestVersion.__n994cc19009a98cad8da35da6(Path.Combine(dir, StringDecoder.DecodeString(-1107249956)));
	}

	public bool LoadState()
	{
		currentVersion = Store.__n3ad9f4d44e2079c7f2b4ac10(StringDecoder.DecodeString(-1107250739), StringDecoder.DecodeString(-1107250082), (string)null);
		pendingVersion = Store.__n3ad9f4d44e2079c7f2b4ac10(StringDecoder.DecodeString(-1107250739), StringDecoder.DecodeString(-1107249610), (string)null);
		// True means no current version is stored, so a first install through DownloadVersion is
		// needed; downloadDirectory is then null.
		bool result = currentVersion == null;
		downloadDirectory = ((!result) ? GetVersionDataPath(currentVersion) : null);
		return result;
	}

	public string DownloadVersion(IProgressSink progress)
	{
		ApplicationSource source = DownloadPackage(null, progress, checkDownloadAvailability: false);
		// A cancel wins over a null result, so cancelling returns null instead of throwing.
		if (CancelRequested)
		{
			return null;
		}
		if (source == null)
		{
			throw new Exception();
		}
		Status = StringDecoder.DecodeString(-1107249888);
		fileTracker = new FileTracker(GetPackagePath(source));
		// Marks the one fixed group as done, matching the group that DownloadMissingGroups always
		// skips.
		fileTracker.pn(StringDecoder.DecodeString(-1107248016));
		StagePackage(source);
		string text = source.abo().ToString();
		Store.__n02225c0ffd5b31374ab8da2d(StringDecoder.DecodeString(-1107250739), StringDecoder.DecodeString(-1107250082), text);
		downloadDirectory = GetVersionDataPath(source.abo().ToString());
		if (!Directory.Exists(GetBackupDirectory()))
		{
			Directory.CreateDirectory(GetBackupDirectory());
		}
		return text;
	}

	public void RunUpdate(bool runAfter, bool legacySupport)
	{
		// Computed before ApplyPendingVersion clears pendingVersion, so the refresh and staging
		// copies run only when no pending version existed at entry.
		bool checkIfExists = legacySupport && pendingVersion == null;
		bool flag = false;
		if (pendingVersion != null)
		{
			ApplyPendingVersion(pendingVersion);
		}
		ApplicationSource latestVersion = LoadStagedSource(updateSource);
		if (latestVersion == null)
		{
			// Nothing staged to complete: only the update checks can bring a version.
			if (runAfter)
			{
				RunUpdateLoop(runOnFirstIteration: false);
			}
			return;
		}
		latestVersion.RedirectAll(GetStagingDataPath());
		if (checkIfExists)
		{
			RefreshItems(latestVersion.Request().re());
		}
		currentVersion = latestVersion.abo().ToString();
		if (fileTracker == null)
		{
			fileTracker = new FileTracker(GetPackagePath(latestVersion));
		}
		if (legacySupport)
		{
			PrepareForDownload(latestVersion);
		}
		// Up to 720 attempts 5 s apart, so at most about one hour of retries. flag stays true if
		// the last attempt still failed.
		for (int i = 0; i < 720; i++)
		{
			flag = !DownloadMissingGroups(latestVersion.Request(), fileTracker, new ProgressReporter(), checkIfExists);
			if (!flag)
			{
				break;
			}
			System.Threading.Thread.Sleep(5000);
		}
		fileTracker = null;
		latestVersion = null;
		System.GC.Collect();
		// Clears the download entry only if it refers to the version now in use.
		if (currentVersion == Store.__n3ad9f4d44e2079c7f2b4ac10(StringDecoder.DecodeString(-1107250739), StringDecoder.DecodeString(-1107249630), string.Empty))
		{
			Store.__n02225c0ffd5b31374ab8da2d(StringDecoder.DecodeString(-1107250739), StringDecoder.DecodeString(-1107249630));
		}
		if (runAfter)
		{
			// A still-failing sync is passed on, so the loop retries SyncStagedPackage on each
			// wake until it succeeds.
			RunUpdateLoop(flag);
		}
	}

	public void SignalWakeUp()
	{
		wakeUpEvent.Set();
	}

	/// <summary>
	/// Never returns. The first wait is 300000 ms (5 min), later waits 68400000 ms (19 h), and
	/// SignalWakeUp ends any wait early.
	/// </summary>
	private void RunUpdateLoop(bool runOnFirstIteration)
	{
		int num = 300000;
		while (true)
		{
			Status = StringDecoder.DecodeString(-1107249965);
			wakeUpEvent.WaitOne(num);
			Status = StringDecoder.DecodeString(-1107249919);
			if (runOnFirstIteration)
			{
				runOnFirstIteration = !SyncStagedPackage();
			}
			CheckForUpdates();
			System.GC.Collect();
			num = 68400000;
		}
	}

	private void CheckForUpdates()
	{
		try
		{
			UpdateContext context = new UpdateContext();
			context.Owner = this;
			Status = StringDecoder.DecodeString(-1107249840);
			ApplicationSource latestVersion = ApplicationSource.FromUri(new Uri(StringDecoder.DecodeString(-1107249308)));
			// When the remote version is already current, only a leftover folder named by the
			// download entry is removed.
			if (latestVersion.abo().ToString() == currentVersion)
			{
				string text = Store.__n3ad9f4d44e2079c7f2b4ac10(StringDecoder.DecodeString(-1107250739), StringDecoder.DecodeString(-1107249630), string.Empty);
				if (text != string.Empty)
				{
					DeleteVersion(text);
					Store.__n02225c0ffd5b31374ab8da2d(StringDecoder.DecodeString(-1107250739), StringDecoder.DecodeString(-1107249630));
				}
				return;
			}
			Status = StringDecoder.DecodeString(-1107249739);
			context.Progress = new ProgressReporter();
			context.Progress.__n2834dc8efe6b3a332678ff43(new EventHandler<ProgressEventArgs>(context.xx));
			// A null result means the remote manifest could not be used or the download was
			// cancelled.
			if (DownloadPackage(latestVersion, context.Progress, checkDownloadAvailability: true) == null)
			{
				return;
			}
			FileTracker tracker = new FileTracker(GetPackagePath(latestVersion));
			Status = StringDecoder.DecodeString(-1107249769);
			if (!DownloadMissingGroups(latestVersion.Request(), tracker, context.Progress, checkIfExists: false))
			{
				return;
			}
			string text2 = latestVersion.abo().ToString();
			// The old pending version is read before the new one is stored, so its folder can be
			// deleted when it differs.
			string text3 = Store.__n3ad9f4d44e2079c7f2b4ac10(StringDecoder.DecodeString(-1107250739), StringDecoder.DecodeString(-1107249610), string.Empty);
			Store.__n02225c0ffd5b31374ab8da2d(StringDecoder.DecodeString(-1107250739), StringDecoder.DecodeString(-1107249630));
			Store.__n02225c0ffd5b31374ab8da2d(StringDecoder.DecodeString(-1107250739), StringDecoder.DecodeString(-1107249610), text2);
			pendingVersion = text2;
			if (text3 != string.Empty && text3 != text2)
			{
				DeleteVersion(text3);
			}
		}
		catch (Exception ex)
		{
			SetLastError(StringDecoder.DecodeString(-1107249670) + ex.Message);
			ErrorLogger.pr(ex);
		}
		// Reached after success or an exception; the early returns above leave FailureCount
		// unchanged.
		FailureCount = 0;
	}

	private sealed partial class UpdateContext
	{
		public ProgressReporter Progress;

		public CacheUpdater Owner;
	}
}
