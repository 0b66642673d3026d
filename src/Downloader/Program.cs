/*
 * Starts the installer: it opens the service host, builds the updater kept in local_installer,
 * lets the install form decide whether to go on, and then hands control to the updater's run. It
 * also gives the local data folder path and can restart the process with its own arguments.
 */
using Downloader.Services;
using Downloader.UI;
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;

namespace Downloader
{
    public static class Program
    {
        public static readonly Version APPLICATION_VERSION = Assembly.GetExecutingAssembly().GetName().Version;

        /// <summary>
        /// The running updater; null until Main creates it.
        /// </summary>
        public static VersionFetcher.VersionFetcher local_installer;

        [STAThread]
        static void Main(string[] args)
        {
            ServiceHost host = InstallerServices.activateServices();
            local_installer = new VersionFetcher.VersionFetcher();
            // When initFetcher returns false the form is skipped and run starts at once; when it
            // returns true, any form result but OK closes the services and ends Main.
            if (local_installer.initFetcher() && new InstallForm(local_installer).ShowDialog() != DialogResult.OK)
            {
                InstallerServices.closeServices(host);
                return;
            }
            // The installed app starts this program with "servicesOnly" when it only needs the services.
            local_installer.run(true, !args.Contains("servicesOnly"));
        }

        public static string getDataPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }

        public static void killCurrentProcessAndRestart()
        {
            // Arguments holding a space are wrapped in quotes again, e.g. the arguments a b and c
            // become "a b" c.
            string arguments = string.Join(" ", Environment.GetCommandLineArgs().Skip(1).Select(arg => arg.Contains(" ") ? "\"" + arg + "\"" : arg));
            Process.Start(Assembly.GetEntryAssembly().Location, arguments);
            Environment.Exit(0);
        }
    }
}
