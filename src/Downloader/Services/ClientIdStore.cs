using AMS.Profile;

namespace Downloader.Services
{
    /// <summary>
    /// Keeps the client id for the backend in the install config, where the installed app reads
    /// its install settings.
    /// </summary>
    public static class ClientIdStore
    {
        public static void configureClientId(string clientId)
        {
            XmlProfile installConfig = new XmlProfile(VersionFetcher.VersionFetcher.installConfigPath);
            installConfig.SetValue("Installion info", "Client id", clientId);
        }
    }
}
