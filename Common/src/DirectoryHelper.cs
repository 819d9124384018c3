using System.IO;

namespace Common
{
    public static class DirectoryHelper
    {
        public static void CreateIfNotExists(string path)
        {
            // Skips null or empty, which Path.GetDirectoryName gives for a root or a bare file
            // name.
            if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        public static void DeleteIfExists(string path)
        {
            // Deletes recursively, contents included.
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }
    }
}
