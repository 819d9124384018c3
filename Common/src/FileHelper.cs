using System.IO;
using System.Linq;

namespace Common
{
    public static class FileHelper
    {
        public static void RemoveIfExists(string path)
        {
            if (File.Exists(path))
                File.Delete(path);
        }

        /// <summary>
        /// Creates an empty file when there is none; an existing file keeps its content.
        /// </summary>
        public static void CreateIfNotExists(string path)
        {
            if (!File.Exists(path))
                File.Create(path).Dispose();
        }

        /// <summary>
        /// Replaces each character that a Windows file name may not hold with '_'.
        /// </summary>
        public static string ReplaceRestrictedCharsInFileName(string fileName)
        {
            const string restricted = "\\/:*?\"<>|";
            return new string(fileName.Select(c => restricted.Contains(c) || char.IsControl(c) ? '_' : c).ToArray());
        }
    }
}
