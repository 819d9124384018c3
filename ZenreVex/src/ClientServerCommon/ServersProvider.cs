using ZenreVex.Config;

namespace ClientServerCommon
{
    /// <summary>
    /// The licence and update server the client talks to, as the settings name it.
    /// </summary>
    public static class ServersProvider
    {
        public static ConfigLicenseServer ServerInfo => ConfigLicenseServer.I;
    }
}
