/*
 * Checks VersionFetcher's install, upgrade, repair, cancel and recovery paths against versions
 * published to the test's site. Each test publishes through the base class and runs a fetcher,
 * either directly or on a background thread. It then inspects the active version folder, the
 * version info and install config read through XmlProfile, and the listener's request log, which
 * ClearRequests resets before the step under test. The manifest test alone parses bytes directly,
 * without the site.
 */
using Downloader.VersionFetcher;
using Downloader.VersionFetcher.Manifests;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace Downloader.Tests
{
    public class UpdaterTests : PublishLocation
    {
        /// <summary>
        /// Deployed files drop the .deploy suffix they carry on the site.
        /// </summary>
        private static string activeFile(string name)
        {
            return Path.Combine(VersionFetcher.VersionFetcher.activeVersionPath, name);
        }

        /// <summary>
        /// Null until an install writes the version info.
        /// </summary>
        private static string currentVersion()
        {
            return InfoValue(VersionFetcher.VersionFetcher.versionFetchInfoPath, "Garderix", "Current");
        }

        /// <summary>
        /// initFetcher returns true here on the empty data folder; later tests expect false once a
        /// version is installed.
        /// </summary>
        private VersionFetcher.VersionFetcher install(string version)
        {
            Publish(version);
            VersionFetcher.VersionFetcher fetcher = new VersionFetcher.VersionFetcher();
            Assert.True(fetcher.initFetcher());
            Assert.Equal(version, fetcher.fetchNewInstall(new EmptyUpdateNotifier()));
            return fetcher;
        }

        private static Thread runInBackground(VersionFetcher.VersionFetcher fetcher, bool checkForUpdates)
        {
            // A background thread, so a run that keeps checking for updates can't keep the process
            // alive.
            Thread thread = new Thread(() => fetcher.run(checkForUpdates, false)) { IsBackground = true };
            thread.Start();
            return thread;
        }

        [Fact]
        public void FreshInstallDeploysStartsTheAppAndFetchesOptionalGroups()
        {
            VersionFetcher.VersionFetcher fetcher = install("1.0.0.0");
            Assert.True(File.Exists(activeFile("Garderix.exe")));
            Assert.False(File.Exists(activeFile("Garderix.exe.deploy")));
            Assert.Equal("1.0.0.0", currentVersion());
            // Cleared after the install, so only the run's requests are checked.
            ClearRequests();

            // With the second argument true, the run also fetches the Extras group, as the
            // assertions show.
            fetcher.run(false, true);

            Assert.Equal(File.ReadAllBytes(Path.Combine(VersionFolder("1.0.0.0"), "Data/sample.dat.deploy")), File.ReadAllBytes(activeFile("Data/sample.dat")));
            Assert.True(VersionFetcher.VersionFetcher.isDownloadGroupAvilable("Extras"));
            // The optional loop skips the Mandatory group: only the group's files are requested.
            Assert.All(Requests(), request => Assert.Contains("/Data/", request));
            // The app is started without waiting. Its log lines begin with its assembly version,
            // here 1.0.0.0.
            WaitFor(() => File.Exists(activeFile("Garderix.log")), 20);
            WaitFor(() => File.ReadAllText(activeFile("Garderix.log")).StartsWith("1.0.0.0"), 5);
        }

        [Fact]
        public void UpgradeIsDownloadedBesideAndSwitchedOnNextStart()
        {
            VersionFetcher.VersionFetcher fetcher = install("1.0.0.0");
            fetcher.run(false, false);
            Publish("1.0.0.1");
            ClearRequests();

            runInBackground(fetcher, true);
            // Asks the running fetcher to look for the new version at once.
            fetcher.checkUpgradeNow();
            WaitFor(VersionFetcher.VersionFetcher.hasWaitingUpgrade, 60);

            Assert.Equal("1.0.0.1", VersionFetcher.VersionFetcher.getReadyVersion());
            Assert.Contains(Requests(), request => request.EndsWith("Garderix_1_0_0_1/Garderix.exe.deploy"));
            // The unchanged files come from the previous version's folder.
            Assert.DoesNotContain(Requests(), request => request.Contains("/Data/"));
            Assert.True(File.Exists(Path.Combine(VersionFetcher.VersionFetcher.getVersionPath("1.0.0.1"), "Data/readme.txt.deploy")));
            // The reused files count toward the progress, which reaches 100%.
            Assert.Contains("ProgressPercentage: 100%", File.ReadAllText(Path.Combine(Program.getDataPath(), "Downloader.log")));

            VersionFetcher.VersionFetcher next = new VersionFetcher.VersionFetcher();
            Assert.False(next.initFetcher());
            next.run(false, false);

            Assert.Equal("1.0.0.1", currentVersion());
            Assert.False(VersionFetcher.VersionFetcher.hasWaitingUpgrade());
            Assert.Equal(File.ReadAllBytes(Path.Combine(VersionFolder("1.0.0.1"), "Garderix.exe.deploy")), File.ReadAllBytes(activeFile("Garderix.exe")));
            Assert.False(Directory.Exists(VersionFetcher.VersionFetcher.getVersionBasePath("1.0.0.0")));
            Assert.Equal("1.0.0.1", InfoValue(VersionFetcher.VersionFetcher.installConfigPath, "Version info", "Version"));
        }

        [Fact]
        public void OptionalAssemblyKeepsItsDownloadGroup()
        {
            byte[] content = Encoding.UTF8.GetBytes("<assembly><dependency optional=\"true\"><dependentAssembly dependencyType=\"install\" codebase=\"Plugins\\Lib.dll\" size=\"10\" group=\"Plugins\" /></dependency></assembly>");
            // The optional dependency goes into its named group rather than the mandatory list,
            // and its codebase becomes Plugins/Lib.dll.deploy, with forward slashes and .deploy
            // appended.
            ApplicationManifest manifest = new ApplicationManifest(content, "1.0.0.0", true);

            Assert.Empty(manifest.MandatoryDownloadableFiles);
            Assert.Equal("Plugins/Lib.dll.deploy", manifest.Groups["Plugins"].downloadableFiles.Single().getName());
        }

        [Fact]
        public void BrokenActiveVersionLeadsToFullRecovery()
        {
            install("1.0.0.0").run(false, false);
            // With the active manifest overwritten by garbage, the next initFetcher returns false
            // and run reinstalls the published version.
            File.WriteAllText(Path.Combine(VersionFetcher.VersionFetcher.activeVersionBasePath, "Garderix.manifest"), "broken");

            VersionFetcher.VersionFetcher fetcher = new VersionFetcher.VersionFetcher();
            Assert.False(fetcher.initFetcher());
            fetcher.run(false, false);

            Assert.Contains("1.0.0.0", File.ReadAllText(Path.Combine(VersionFetcher.VersionFetcher.activeVersionBasePath, "Garderix.manifest")));
            Assert.True(File.Exists(activeFile("Garderix.exe")));
            Assert.Equal("1.0.0.0", currentVersion());
        }

        [Fact]
        public void CancelledInstallReturnsNull()
        {
            Publish("1.0.0.0");
            VersionFetcher.VersionFetcher fetcher = new VersionFetcher.VersionFetcher();
            fetcher.initFetcher();
            EmptyUpdateNotifier notifier = new EmptyUpdateNotifier();
            // Cancelling at the first progress report makes fetchNewInstall return null, with
            // nothing deployed or recorded.
            notifier.ProgressChanged += (sender, args) => fetcher.cancel();

            Assert.Null(fetcher.fetchNewInstall(notifier));
            Assert.False(File.Exists(activeFile("Garderix.exe")));
            Assert.Null(currentVersion());
        }

        [Fact]
        public void DamagedFilesAreRepairedOrFetchedAgain()
        {
            install("1.0.0.0").run(false, false);
            string versionPath = VersionFetcher.VersionFetcher.getVersionPath("1.0.0.0");
            // Three kinds of damage: wrong content in a version-folder file, a missing
            // version-folder file and a missing deployed file.
            File.WriteAllText(Path.Combine(versionPath, "Data/readme.txt.deploy"), "wrong size");
            File.Delete(Path.Combine(versionPath, "Data/sample.dat.deploy"));
            File.Delete(activeFile("Garderix.exe"));
            ClearRequests();

            VersionFetcher.VersionFetcher fetcher = new VersionFetcher.VersionFetcher();
            fetcher.initFetcher();
            fetcher.run(false, true);

            // The deployed mandatory file is restored from the version folder, not downloaded.
            Assert.True(File.Exists(activeFile("Garderix.exe")));
            // Only the two damaged version-folder files are fetched again; the names are sorted
            // because their order isn't fixed.
            Assert.Equal(new[] { "readme.txt.deploy", "sample.dat.deploy" }, Requests().Select(Path.GetFileName).OrderBy(name => name));
            Assert.Equal(File.ReadAllBytes(Path.Combine(VersionFolder("1.0.0.0"), "Data/readme.txt.deploy")), File.ReadAllBytes(activeFile("Data/readme.txt")));
        }

        [Fact]
        public void FailedFileFailsItsGroupWhichIsRetried()
        {
            install("1.0.0.0");
            // Hiding this file makes its fetch fail, which fails the whole Extras group.
            string served = Path.Combine(VersionFolder("1.0.0.0"), "Data/sample.dat.deploy");
            File.Move(served, served + ".away");

            VersionFetcher.VersionFetcher fetcher = new VersionFetcher.VersionFetcher();
            fetcher.initFetcher();
            Thread thread = runInBackground(fetcher, false);
            // The background run reports the failure in latestError and keeps retrying the group.
            WaitFor(() => fetcher.latestError.Contains("File fetch failed: Data/sample.dat.deploy"), 30);
            Assert.False(VersionFetcher.VersionFetcher.isDownloadGroupAvilable("Extras"));

            File.Move(served + ".away", served);
            // Once the file is back, the retry completes the group and run returns within 30 s.
            Assert.True(thread.Join(TimeSpan.FromSeconds(30)));
            Assert.True(VersionFetcher.VersionFetcher.isDownloadGroupAvilable("Extras"));
            Assert.True(File.Exists(activeFile("Data/sample.dat")));
        }
    }
}
