using System;
using System.IO;
using System.Collections.Specialized;
using System.Reflection;
using System.Web;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Windows.Forms;
using Downloader.Tools;
using Downloader.VersionFetcher;




namespace Downloader.Services
{
    /// <summary>
    /// PerCall gives every call a fresh instance, so nothing stored on an instance survives between
    /// calls. Shared state lives only in statics such as the shortcut path and Program.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class InstallerServices : IInstallerServices
    {
        // Every operation is composed of a name url prefix and a suffix specifying the operation name itself. {prefix}/{opname}
        protected const string URIPrefix = "net.pipe://localhost/InstallerServices/";
       

        /// <summary>
        /// Resolved once per process from the current user's Startup folder. Whether the app starts
        /// with Windows is judged only by whether this file exists.
        /// </summary>
        public static string startupShortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "GarderixAppStartupLaunch.lnk");

        public InstallerServices()
        {
           
        }

       
        //- Client interface -

        /// <return>Return true if the server is alive</return>
        public bool isServiceAvailable()
        {
            return true;
        }

        /// <summary>
        /// Will return the currently active version of the app.
        /// </summary>
        public string getServiceVersion()
        {
            return "1.5.5";
        }

        /// <summary>
        /// Provide a clientId that will be sent to the backend infra.
        /// </summary>
        public void configureClientId(string clientId)
        {
            ClientIdStore.configureClientId(clientId);
        }

        /// <return>Return true if the application starts at startup</return>
        public bool appStartsAtStartup()
        {
            return System.IO.File.Exists(startupShortcutPath);

        }

        /// <summary>
        /// This operation will configure the application to stars at startup
        /// </summary>
        /// <param name="shouldLaunchAtStartup">provide "true" to configure the application to start at startup</param>
        public void configureAppLaunchAtStartup(bool shouldLaunchAtStartup)
        {
            configureStartupLink(shouldLaunchAtStartup);
        }

        /// <summary>
        /// Static so it can also run outside a service call. Because it deletes first, false leaves
        /// no shortcut and true always rewrites it to point at the current assembly location.
        /// </summary>
        public static void configureStartupLink(bool shouldLaunchAtStartup)
        {
            //First delete
            try
            {
                // A failed delete is swallowed without logging, and creation is still attempted.
                if (System.IO.File.Exists(startupShortcutPath))
                {
                    System.IO.File.Delete(startupShortcutPath);
                }
            }
            catch
            {
            }
            //Now create
            try
            {
                if (shouldLaunchAtStartup)
                {
                    // This is the location of the assembly that holds this class, so the shortcut
                    // targets this program and starts in its folder.
                    String appPath = Assembly.GetExecutingAssembly().Location;
                    String appFolderPath = Path.GetDirectoryName(appPath);

                    ShortcutWriter shortcut = new ShortcutWriter();
                    shortcut.SetTargetPath(appPath);
                    shortcut.SetWorkingDirectory(appFolderPath);
                    // When launched from the Startup folder, the program gets -silent and a
                    // minimized window.
                    shortcut.SetArguments("-silent");
                    shortcut.SetWindowStyle(ShortcutWriter.ShortcutKind.Minimized);
                    shortcut.Save(startupShortcutPath);
                }
            }
            catch (Exception e)
            {
                // Only failures while creating the shortcut are logged; delete failures are not.
                ErrorHandler.handleQuietException(e);
            }
        }


        /// <summary>
        /// This method will check if an upgrade is waiting
        /// </summary>
        /// <return>Return true if an upgrage is waiting for restart</return>
        public bool hasWaitingUpgrade()
        {
          return VersionFetcher.VersionFetcher.hasWaitingUpgrade();
        }

        /// <summary>
        /// Will return the ready version to be applied of the app
        /// </summary>
        public string getReadyVersion()
        {
          return VersionFetcher.VersionFetcher.getReadyVersion();
        }

        /// <summary>
        /// Will return the version of the app currently downloading
        /// </summary>
        public string getInDownloadVersion()
        {
            return VersionFetcher.VersionFetcher.getInDownloadVersion();
        }

        /// <summary>
        /// This operation will allow the user to determine if a download group is present online
        /// </summary>
        /// <return>Return true if the group is present on the server. False otherwise</return>
        public bool isDownloadGroupAvilable(string groupName)
        {
            return VersionFetcher.VersionFetcher.isDownloadGroupAvilable(groupName);
        }

        /// <summary>
        /// This operation will allow the user to manually ask for an optional group download
        /// </summary>
        public void downloadOptionalGroup(string groupName)
        {
        }

        /// <summary>
        /// This operation restart the current process
        /// </summary>
        public void appRestart(int waitTimeInMilies)
        {
            try
            {
                Action delegateRestart = () =>
                {
                    System.Threading.Thread.Sleep(waitTimeInMilies);
                    Program.killCurrentProcessAndRestart();
                };
                // BeginInvoke runs the sleep and restart on a pool thread and returns at once, so
                // the void reply reaches the client before the process is killed. For example,
                // 3000 restarts about three seconds after the call returns.
                delegateRestart.BeginInvoke(null, null); // Carefull, it is an async execution. We need to give the control back AND exit.
            }
            catch
            {
                //Never happens 
            }
        }

        /// <summary>
        /// This operation will launch a request with the method specified. required utl transform and support resilient xdownload
        /// </summary>
        public byte[] networkUploadValues(string address, string method, string query, int maxResiliteRetries, int delayTimeBetweenRetries)
        {
            try
            {
                // ParseQueryString turns "a=1&b=x%20y" into a=1 and b="x y". A null query throws
                // here and reaches the client as a fault.
                NameValueCollection parameters = System.Web.HttpUtility.ParseQueryString(query);
                using (ResilientWebClient req = new ResilientWebClient())
                {
                    return req.resilientUploadValues(address, method, parameters, maxResiliteRetries, delayTimeBetweenRetries);
                }
            }
            catch (Exception e)
            {
                // Only the message crosses the pipe. Wrapping it in FaultException gives the
                // client a fault reply, and WCF does not fault the channel for it.
                throw new FaultException(e.Message, new FaultCode("UploadStringMethod"));
            }
        }
        /// <summary>
        /// This operation will return a downloaded string. Transform the uri query into a name-value collection, add client global setting as parameters of the download. 
        /// required utl transform and support resilient xdownload
        /// </summary>
        public string downloadString(string address, string query, int maxResiliteRetries, int delayTimeBetweenRetries)
        {
            try
            {
                // Same query parsing and fault wrapping as networkUploadValues. The web client is
                // disposed on every path, including after the retries run out.
                NameValueCollection parameters = System.Web.HttpUtility.ParseQueryString(query);
                using (ResilientWebClient req = new ResilientWebClient())
                {
                    return req.resilientDownloadString(address, parameters, maxResiliteRetries, delayTimeBetweenRetries);
                }
            }
            catch (Exception e)
            {
                throw new FaultException(e.Message, new FaultCode("UploadStringMethod"));
            }
        }

        /// <summary>
        /// This method is for debugging purpose. It will return the MSI downloader version.
        /// </summary>
        public string getInstallerVersion()
        {
            return Program.APPLICATION_VERSION.ToString();
        }

        /// <summary>
        /// This method is for technical diagnostic purpose. It will return the internal state
        /// </summary>
        public string getTechnicalLogEntries()
        {
            String os = "[MSI-UPDATER VERSION] = " + Program.APPLICATION_VERSION.ToString() + Environment.NewLine;
            // With no local installer, only the version line is returned.
            if(Program.local_installer != null)
            {
                os += "[INSTALLER STATE] = " + Program.local_installer.currentState + Environment.NewLine;
                os += "[INSTALLER PROGRESS] = " + Program.local_installer.latestError + Environment.NewLine;
                
            }
            return os;
        }


        /// <summary>
        /// This method is for gui diagnostic purpose. It will return the current updater state
        /// </summary>
        public string getInstallerSate()
        {
            if (Program.local_installer != null)
            {
               return  Program.local_installer.currentState;
             }
            // Clients see "NotOnline" whenever no local installer exists.
            return "NotOnline";
        }

        /// <summary>
        /// This method is for gui diagnostic purpose. It will return the current updater state
        /// </summary>
        public int getInstallerProgress()
        {
            if (Program.local_installer != null)
            {
                return Program.local_installer.backgroundDownloadProgress;
            }
            return 0;
        }

        /// <summary>
        /// This method allow a custom call for interorperability. Apps can create their own method/contract on the client/server side to provide a customer function
        /// </summary>
        /// <param name="actionName">Name of the method to call</param>
        /// <return>Return true of the call is supported. False otherwise</return>
        public bool isGenericActionSupported(string actionName)
        {
            return false;
        }

        /// <summary>
        /// This method allow a custom call for interorperability. Apps can create their own method/contract on the client/server side to provide a customer function
        /// </summary>
        /// <param name="actionName">Name of the method to call</param>
        /// <param name="parameters">Pass a string that the method will parse itself</param>
        public void exeGenericAction(string actionName, string parameters)
        {
        }
        
        //---- INTERNAL_UTILITY FUNCTIONS-- Utility functions

        public static string getUserNameKey()
        {
            string uniqueName = WindowsIdentity.GetCurrent().Name;
            return UserKeyHasher.CreateChecksum(uniqueName);
        }

        private static string getConfirationClientPipeName()
        {
           return "net.pipe://localhost/MSIInstallerServicesConfirmation";
        }

        public static ServiceHost activateServices()
        {
            try
            {
                //Start up interop WCF Contract 
                ServiceHost host = new ServiceHost(typeof(InstallerServices), new Uri(URIPrefix + getUserNameKey() + @"/InstallerServices"));
                // The endpoint address is absolute, so WCF listens at it as given instead of
                // appending it to the base address built above (prefix, user-name checksum, then
                // /InstallerServices).
                host.AddServiceEndpoint(typeof(IInstallerServices), new NetNamedPipeBinding(), getConfirationClientPipeName());
                // Open throws if another host already listens on that pipe address, and that lands
                // in the catch below.
                host.Open();
                return host;
            }
            catch (Exception e)
            {
                // On any failure the user sees a message box, the error is logged and null is
                // returned, so callers get no host.
                System.Windows.Forms.MessageBox.Show(e.Message);
                ErrorHandler.handleQuietException(e);
                return null;
            }
        }

        /// <summary>
        /// A null host throws inside the try and is only logged.
        /// </summary>
        public static void closeServices(ServiceHost host)
        {
            try
            {
                host.Close();
            }
            catch (Exception e)
            {
                ErrorHandler.handleQuietException(e);
            }
        }

        /// <summary>
        /// This method is for debugging purpose. Validate for the next restart if there is a new application version ready to run (dev configuration only)
        /// </summary>
        public void checkUpgradeNow()
        {
            try
            {
                // With no local installer, the resulting exception is logged and the call still
                // returns normally.
                Program.local_installer.checkUpgradeNow();
            }
            catch (Exception e)
            {
                ErrorHandler.handleQuietException(e);
            }
        }

        /// <summary>
        /// This method is for debugging purpose. Gives the current upgrade progression. return -1 if there is no upgrade ready
        /// </summary>
        public int getUpgradeProgressInPercentage()
        {
            return -1;
        }
    }

}
