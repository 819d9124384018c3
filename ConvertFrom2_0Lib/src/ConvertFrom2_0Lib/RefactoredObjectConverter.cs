using System;
using System.IO;
using Common;

namespace ConvertFrom2_0Lib
{
  /// <summary>
  /// Converts the old objects kept one per file in a directory.
  /// </summary>
  public static class RefactoredObjectConverter
  {
    /// <summary>
    /// Loads each file with the extension in the directory, hands the object to onEach and then
    /// deletes the file. A missing directory means there is nothing to convert. A file that fails
    /// to load or convert is logged and left for a retry, and the other files go on.
    /// </summary>
    public static void ConvertAll<TOld>(string directory, string extension, Action<TOld> onEach, bool includeSubDirectories, ISaveLoadObjectService loader)
    {
      if (!Directory.Exists(directory))
        return;
      var searchOption = includeSubDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
      foreach (string path in Directory.GetFiles(directory, "*" + extension, searchOption))
      {
        try
        {
          onEach(loader.LoadObject<TOld>(path));
          File.Delete(path);
        }
        catch (Exception ex)
        {
          Logger.Main.LogException($"Error when convert {typeof(TOld)} from \n{path}", ex);
        }
      }
    }
  }
}
