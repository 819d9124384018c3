using System;
using System.IO;
using ZenreVex.Model;

namespace ZenreVex.Common.Providers
{
    /// <summary>
    /// The serial key the user registered, kept as text in Config\SerialKey.txt; none when the file
    /// is missing or holds no key.
    /// </summary>
    public static class SerialKeyProvider
    {
        public static string FilePath => Path.Combine(Directories.Root, "Config", "SerialKey.txt");

        public static Guid? SerialKey => File.Exists(FilePath) && Guid.TryParse(File.ReadAllText(FilePath).Trim(), out Guid key)
            ? key
            : (Guid?)null;
    }
}
