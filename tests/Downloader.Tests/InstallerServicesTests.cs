/*
 * Tests the operations InstallerServices offers to other programs, calling each on a new instance
 * while the test sets up the program state they read, chiefly Program.local_installer. The update
 * tests run a real VersionFetcher against the test's site. The shortcut test parses the written
 * .lnk file byte by byte, and network calls go to the base class's echo listener. The restart test
 * compiles and runs a small program that asks to be restarted.
 */
using Downloader.Services;
using Downloader.VersionFetcher;
using Microsoft.CSharp;
using System;
using System.CodeDom.Compiler;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Threading;
using Xunit;

namespace Downloader.Tests
{
    /// <summary>
    /// Mono's WCF client can't open net.pipe channels, so each operation runs as the per-call
    /// dispatcher runs it: on a fresh InstallerServices, with the program's state.
    /// </summary>
    public class InstallerServicesTests : PublishLocation
    {
        /// <summary>
        /// A new instance per call, so anything an operation keeps on its instance never reaches
        /// the next one; only static and program state carries over.
        /// </summary>
        private static InstallerServices services()
        {
            return new InstallerServices();
        }

        [Fact]
        public void UpdateStateFollowsTheRunningUpdater()
        {
            Publish("1.0.0.0");
            VersionFetcher.VersionFetcher fetcher = new VersionFetcher.VersionFetcher();
            fetcher.initFetcher();
            fetcher.fetchNewInstall(new EmptyUpdateNotifier());
            // Registering the fetcher as the program's installer is what lets the services see the
            // running updater.
            Program.local_installer = fetcher;
            // run(true, false) keeps checking for updates, so it goes on a background thread.
            new Thread(() => fetcher.run(true, false)) { IsBackground = true }.Start();
            // Extras becomes available once the background run has fetched it, while an unknown
            // group name gives false.
            WaitFor(() => services().isDownloadGroupAvilable("Extras"), 30);
            Assert.False(services().isDownloadGroupAvilable("Unknown"));
            Assert.False(services().hasWaitingUpgrade());

            Publish("1.0.0.1");
            string served = Path.Combine(VersionFolder("1.0.0.1"), "Garderix.exe.deploy");
            File.Move(served, served + ".away");
            services().checkUpgradeNow();
            WaitFor(() => services().getInDownloadVersion() == "1.0.0.1", 30);
            Assert.False(services().hasWaitingUpgrade());

            // The file's download is retried: the same check completes the upgrade.
            File.Move(served + ".away", served);
            // The method group binds one instance, so the same services object is polled. Once
            // ready, the in-download version becomes empty.
            WaitFor(services().hasWaitingUpgrade, 60);
            Assert.Equal("1.0.0.1", services().getReadyVersion());
            Assert.Equal(string.Empty, services().getInDownloadVersion());
        }

        [Fact]
        public void StartupLinkRunsThisProgramSilentAndMinimized()
        {
            InstallerServices.startupShortcutPath = Path.Combine(Root, "GarderixAppStartupLaunch.lnk");
            services().configureAppLaunchAtStartup(true);
            Assert.True(services().appStartsAtStartup());

            // The shortcut is read as a Shell Link file. The Unicode reader matters for the
            // counted strings at the end, while the target path is read as single bytes.
            using (BinaryReader link = new BinaryReader(File.OpenRead(InstallerServices.startupShortcutPath), Encoding.Unicode))
            {
                // Header size 0x4C and the Shell Link class id open every such file.
                Assert.Equal(0x4C, link.ReadInt32());
                Assert.Equal(new Guid("00021401-0000-0000-C000-000000000046"), new Guid(link.ReadBytes(16)));
                // The low flag byte must be exactly HasLinkInfo, HasWorkingDir, HasArguments and
                // IsUnicode. Because it has no target id list, LinkInfo starts right after the
                // header at 0x4C.
                Assert.Equal(0x02 | 0x10 | 0x20 | 0x80, link.ReadInt32() & 0xFF);
                link.BaseStream.Position = 0x3C;
                // ShowCommand at 0x3C: 7 shows the window minimized without activating it.
                Assert.Equal(7, link.ReadInt32());
                link.BaseStream.Position = 0x4C;
                long linkInfo = link.BaseStream.Position;
                int linkInfoSize = link.ReadInt32();
                // LocalBasePathOffset sits 16 bytes into LinkInfo and counts from its start; the
                // path there ends with a zero byte.
                link.BaseStream.Position = linkInfo + 16;
                link.BaseStream.Position = linkInfo + link.ReadInt32();
                StringBuilder target = new StringBuilder();
                for (char c; (c = (char)link.ReadByte()) != '\0';)
                {
                    target.Append(c);
                }
                string program = typeof(InstallerServices).Assembly.Location;
                Assert.Equal(program, target.ToString());
                // String data follows LinkInfo: the working directory, then the arguments, each a
                // 16-bit character count and that many UTF-16 characters.
                link.BaseStream.Position = linkInfo + linkInfoSize;
                Assert.Equal(Path.GetDirectoryName(program), new string(link.ReadChars(link.ReadUInt16())));
                Assert.Equal("-silent", new string(link.ReadChars(link.ReadUInt16())));
            }

            services().configureAppLaunchAtStartup(false);
            Assert.False(services().appStartsAtStartup());
        }

        [Fact]
        public void DiagnosticsReflectTheRunningUpdater()
        {
            string versionLine = "[MSI-UPDATER VERSION] = " + typeof(InstallerServices).Assembly.GetName().Version + Environment.NewLine;
            // The base constructor clears Program.local_installer, so the services first report
            // NotOnline, progress 0 and only the version line.
            Assert.Equal("NotOnline", services().getInstallerSate());
            Assert.Equal(0, services().getInstallerProgress());
            Assert.Equal(versionLine, services().getTechnicalLogEntries());

            // A fetcher that was only constructed reports Init, and the progress given is its
            // backgroundDownloadProgress.
            Program.local_installer = new VersionFetcher.VersionFetcher();
            Program.local_installer.backgroundDownloadProgress = 40;
            Assert.Equal("Init", services().getInstallerSate());
            Assert.Equal(40, services().getInstallerProgress());
            Assert.StartsWith(versionLine + "[INSTALLER STATE] = Init", services().getTechnicalLogEntries());
        }

        [Fact]
        public void NetworkCallsReachTheServerAndFailuresComeBackAsFaults()
        {
            string address = "http://127.0.0.1:" + Port + "/echo";
            // x%20y comes back as x+y, so the query is re-encoded before sending. Uploaded values
            // travel as a form body, leaving the echoed query empty.
            Assert.Equal("GET ?a=1&b=x+y ", services().downloadString(address, "a=1&b=x%20y", 1, 0));
            Assert.Equal("POST  a=1", Encoding.Default.GetString(services().networkUploadValues(address, "POST", "a=1", 1, 0)));
            // Zero retries still make the one request.
            Assert.Equal("GET ?a=1 ", services().downloadString(address, "a=1", 0, 0));
            Assert.Equal("POST  a=1", new KeepAliveWebClient().UploadValuesAsString(address, new NameValueCollection { { "a", "1" } }));

            // Without the proxy the request goes straight to port 1, where nothing listens. The
            // error must surface as exactly a FaultException with a message.
            WebRequest.DefaultWebProxy = null;
            FaultException fault = Assert.Throws<FaultException>(() => services().downloadString("http://127.0.0.1:1/", "", 1, 0));
            Assert.NotEmpty(fault.Message);
        }

        [Fact]
        public void ClientIdLandsInTheInstallConfig()
        {
            services().configureClientId("client-42");
            Assert.Equal("client-42", InfoValue(VersionFetcher.VersionFetcher.installConfigPath, "Installion info", "Client id"));
        }

        [Fact]
        public void ServiceAnswersItsIdentityAndNoGenericAction()
        {
            Assert.True(services().isServiceAvailable());
            // The service version is a fixed string, while the installer version follows the
            // assembly version.
            Assert.Equal("1.5.5", services().getServiceVersion());
            Assert.Equal(typeof(InstallerServices).Assembly.GetName().Version.ToString(), services().getInstallerVersion());
            Assert.False(services().isGenericActionSupported("anything"));
        }

        [Fact]
        public void ServicesHostOpensAndCloses()
        {
            ServiceHost host = InstallerServices.activateServices();
            Assert.Equal(CommunicationState.Opened, host.State);
            InstallerServices.closeServices(host);
            Assert.Equal(CommunicationState.Closed, host.State);
        }

        /// <summary>
        /// Each run appends its arguments to the log named by its first argument. The first run,
        /// finding one line, asks for a restart and then sleeps, so a second line can only come
        /// from a new process started with the same arguments.
        /// </summary>
        [Fact]
        public void AppRestartStartsTheProgramAgainWithItsArguments()
        {
            // A small program whose first run asks the services to restart it.
            string source = "static class Restarted { static void Main(string[] a) { System.IO.File.AppendAllText(a[0], string.Join(\" \", a) + \"\\n\");"
                + " if (System.IO.File.ReadAllLines(a[0]).Length == 1) { new Downloader.Services.InstallerServices().appRestart(100); System.Threading.Thread.Sleep(10000); } } }";
            // Built beside Downloader.exe, which it references, so that reference resolves when it
            // runs from that folder.
            string folder = Path.GetDirectoryName(typeof(InstallerServices).Assembly.Location);
            CompilerParameters options = new CompilerParameters(new[] { Path.Combine(folder, "Downloader.exe"), "System.ServiceModel.dll" }, Path.Combine(folder, "Restarted.exe"));
            options.GenerateExecutable = true;
            Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromSource(options, source).Errors);

            string log = Path.Combine(Root, "restarts.log");
            // This waits for the first process only; the restarted one writes its line later, so
            // that line is awaited separately.
            Process.Start("mono", "\"" + options.OutputAssembly + "\" \"" + log + "\" second").WaitForExit();
            WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Length == 2, 30);
            // a[0] is the log path and a[1] is second, so each run writes "<log> second".
            Assert.Equal(new[] { log + " second", log + " second" }, File.ReadAllLines(log));
        }
    }
}
