using System.Collections.Generic;
using ClientServerCommon;

namespace ZenreVex.Common.Providers
{
    /// <summary>
    /// The web links (site, help, purchase page) as the update server last sent them.
    /// </summary>
    public static class ExternalUrlProvider
    {
        public static Dictionary<string, string> Links { get; private set; } = new Dictionary<string, string>();

        public static void ReadLinksFromVersionInfo(VersionInfo versionInfo)
        {
            Links = versionInfo.Links ?? new Dictionary<string, string>();
        }
    }
}
