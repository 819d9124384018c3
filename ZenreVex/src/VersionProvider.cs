/*
 * Holds the newest version reported by the server and compares it with the product version of the
 * installed executable. Assigning VersionInfo stores the version string and its four numeric
 * parts, which IsHigherOrEqual compares against. Until it is assigned, the parts are zero and
 * IsUpToDate returns true.
 */
namespace ZenreVex
{
    using System;
    using System.Diagnostics;
    using ClientServerCommon;
    using ZenreVex.Common;

    public static class VersionProvider
    {
        
        public static string NewestVersion;

        public static int FirstVersionNumber,
                          SecondVersionNumber,
                          ThirdVersionNumber,
                          FourthVersionNumber;

        public static CalsaLiaVersionInfo Version;

        public static string CurrentVersion => FileVersionInfo.GetVersionInfo(Environment.CurrentDirectory + "\\calsalia.exe").ProductVersion;

        /// <summary>
        /// A null NewestVersion, meaning nothing has been received yet, counts as up to date;
        /// otherwise the strings must match exactly.
        /// </summary>
        public static bool IsUpToDate => NewestVersion == null || CurrentVersion == NewestVersion;

        public static VersionInfo VersionInfo
        {
            set
            {

                NewestVersion = value.CurrentVersion;
                Version = CalsaLiaVersionInfo.Parse(value.CurrentVersion);
                FirstVersionNumber = Version.FirstVersionNumber;
                SecondVersionNumber = Version.SecondVersionNumber;
                ThirdVersionNumber = Version.ThirdVersionNumber;
                FourthVersionNumber = Version.FourthVersionNumber;

            }
        }

        public static bool IsHigherOrEqual(int first, int second, int third, int forth)
        {
            if (FirstVersionNumber != first) return FirstVersionNumber > first;
            if (SecondVersionNumber != second) return SecondVersionNumber > second;
            if (ThirdVersionNumber != third) return ThirdVersionNumber > third;
            return FourthVersionNumber >= forth;
        }

        public static string GetUserFriendlyVersion(string version)
        {
            if (!version.EndsWith(".0")) return version;

            return version.Substring(0, version.Length - 2);
        }
    }
}
