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
        }
    }
}
