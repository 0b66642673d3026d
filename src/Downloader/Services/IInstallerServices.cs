using System.ServiceModel;


namespace Downloader.Services
{
    /// <summary>
    /// WCF takes operation names from these method names and message parts from the parameter
    /// names, so renaming either breaks clients built against the current contract. No operation is
    /// marked IsOneWay, so every call, void ones included, blocks the client until the service
    /// replies or the binding's send timeout expires. appRestart returns before the restart because
    /// the implementation defers it. Errors in the network operations reach the client as
    /// FaultException. With the per-call behavior, each operation runs against a fresh service
    /// instance, so callers cannot rely on state kept between calls.
    /// </summary>
    [ServiceContract]
    public interface IInstallerServices
    {
        /// <summary>
        /// Will be used as a service rendez-vous. Wait until get true before calling other operation. This operation is recommanded but optionnal as a pre-connect operation. All the others a mandatory.
        /// </summary>
        /// <return>Return true if the server is alive</return>
        [OperationContract]
        bool isServiceAvailable();

        /// <summary>
        /// Will return the currently active version of the app.
        /// </summary>
        [OperationContract]
        string getServiceVersion();

        /// <summary>
        /// Provide a clientId that will be sent to the backend infra.
        /// </summary>
        [OperationContract]
        void configureClientId(string clientId);

        /// <summary>
        /// This operation will return true if the application starts at startup
        /// </summary>
        /// <return>Return true if the application starts at startup</return>
        [OperationContract]
	    bool appStartsAtStartup();

        /// <summary>
        /// This operation will configure the application to starts at startup
        /// </summary>
        /// <param name="shouldLaunchAtStartup">true to configure the application to start at startup. </param>
        [OperationContract]
	    void configureAppLaunchAtStartup(bool shouldLaunchAtStartup);

        /// <summary>
        /// This operation will return true if an upgrade is waiting
        /// </summary>
        /// <return>Return true if an upgrage is required for next restart</return>
	    [OperationContract]
	    bool hasWaitingUpgrade();

        /// <summary>
        /// Will return the version waiting to be updated of the app if hasWaitingUpgrade return true
        /// </summary>
	    [OperationContract]
	    string getReadyVersion();

        /// <summary>
        /// Will return the version in download of the app. Null otherwise.
        /// </summary>
        [OperationContract]
        string getInDownloadVersion();

        /// <summary>
        /// This operation starts the upgrade check RIGHT AWAY. Normally, the application wait for some explicit WCF calls or the given application scheduler.
        /// Warning: Silently crash or call not supported on production library.
        /// </summary>
        [OperationContract]
        void checkUpgradeNow();

        /// <summary>
        /// Monitor the downndload in percentage. Return -1 until upgrade really start, e.g when the filelist is completely downoadloaded.
        /// Warning: Silently crash or call not supported on production library.
        /// </summary>
        [OperationContract]
        int getUpgradeProgressInPercentage();

        /// <summary>
        /// Determine if a dynamic download group is available. Optional feature not used by default.
        /// </summary>
        /// <return>Return true if a group is available</return>
        [OperationContract]
        bool isDownloadGroupAvilable(string groupName);

        /// <summary>
        /// Start a manual download of the optional group. Optional feature not used by default.
        /// </summary>
        [OperationContract]
        void downloadOptionalGroup(string groupName);

        /// <summary>
        /// This operation restart the current application. 
        /// </summary>
        /// <param name="waitTimeInMilies">This number will be used to initiate the "sleep" time between the kill of the application and the relaunch</param>
        [OperationContract]
        void appRestart(int waitTimeInMilies);

        /// <summary>
        /// Provide an interface for the client to use .Network.NetworkClients (required by infra)
        /// </summary>
        [OperationContract]
        byte[] networkUploadValues(string address, string method, string query, int maxResiliteRetries, int delayTimeBetweenRetries);

        /// <summary>
        /// Provide an interface for the client to use .Network.NetworkClients (required by infra). return null if the sever is not reachable
        /// </summary>
        [OperationContract]
        string downloadString(string address, string query, int maxResiliteRetries, int delayTimeBetweenRetries);

        /// <summary>
        /// This method is for debugging purpose. It will return the MSI downloader version.
        /// </summary>
        [OperationContract]
        string getInstallerVersion();

        /// <summary>
        /// This method is for debugging purpose. It will return the current updater state
        /// </summary>
        [OperationContract]
        string getInstallerSate();

        /// <summary>
        /// This method is for debugging purpose. It will return the current updater state
        /// </summary>
        [OperationContract]
        int getInstallerProgress();

        /// <summary>
        /// This method is for debugging purpose. It will return the internal info for diag.
        /// </summary>
        [OperationContract]
        string getTechnicalLogEntries();


        /// <summary>
        /// This method allow a custom call for interorperability. Apps can create their own method/contract on the client/server side to provide a customer function
        /// </summary>
        /// <param name="actionName">Name of the method to call</param>
        /// <return>Return true of the call is supported. False otherwise</return>
        [OperationContract]
        bool isGenericActionSupported(string actionName);

        /// <summary>
        /// This method allow a custom call for interorperability. Apps can create their own method/contract on the client/server side to provide a customer function
        /// </summary>
        /// <param name="actionName">Name of the method to call</param>
        /// <param name="parameters">Pass a string that the method will parse itself</param>
        [OperationContract]
        void exeGenericAction(string actionName, string parameters);

    }
}
