using System;
using System.IO;

namespace CalsaLia.Tests
{
    /// <summary>
    /// A fresh working directory for the length of a test; the program keeps its files under the
    /// working directory.
    /// </summary>
    internal sealed class TempDirectory : IDisposable
    {
        private readonly string _previous = Environment.CurrentDirectory;

        public TempDirectory()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "calsalia-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
            Environment.CurrentDirectory = Path;
        }

        public string Path { get; }

        public void Dispose()
        {
            Environment.CurrentDirectory = _previous;
            Directory.Delete(Path, true);
            // Paths joined with "\\" are single names on Linux, beside the directory.
            var parent = System.IO.Path.GetDirectoryName(Path);
            foreach (var sibling in Directory.GetDirectories(parent, System.IO.Path.GetFileName(Path) + "\\*"))
                Directory.Delete(sibling, true);
            foreach (var sibling in Directory.GetFiles(parent, System.IO.Path.GetFileName(Path) + "\\*"))
                File.Delete(sibling);
        }
    }
}
