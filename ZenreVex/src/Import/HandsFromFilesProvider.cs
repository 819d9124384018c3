using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ZenreVex.Import.Providers.HandsFromFiles;

namespace ZenreVex.Import
{
    /// <summary>
    /// Hand-history files and the hands in them.
    /// </summary>
    public class HandsFromFilesProvider
    {
        /// <summary>
        /// The hand-history files in the folder and all folders under it.
        /// </summary>
        public static List<string> GetHhFiles(string directory)
        {
            return Directory.EnumerateFiles(directory, "*", SearchOption.AllDirectories)
                .Where(HandHistoryFilesHelper.HasHandHistoryFileExtension)
                .ToList();
        }

        /// <summary>
        /// The texts of the hands in the file, which blank lines separate.
        /// </summary>
        public static IEnumerable<string> GetHandHistories(string file)
        {
            var handHistory = new StringBuilder();

            foreach (var line in File.ReadLines(file))
            {
                if (string.IsNullOrWhiteSpace(line))
                {
                    if (handHistory.Length > 0)
                    {
                        yield return handHistory.ToString();
                        handHistory.Clear();
                    }
                }
                else
                {
                    handHistory.AppendLine(line);
                }
            }

            if (handHistory.Length > 0)
                yield return handHistory.ToString();
        }
    }
}
