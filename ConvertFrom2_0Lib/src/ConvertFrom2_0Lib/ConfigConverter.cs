/*
 * Migrates single-file configs. An old-format file under the working directory is loaded and
 * converted through its IOldConvert implementation. The result is saved in its new form, and then
 * the old file is deleted. ConvertConfigColorMarkers applies this to the color markers config
 * path.
 */
using Common;
using ConvertFrom2_0Lib.Old;
using ZenreVex.Config;
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace ConvertFrom2_0Lib
{
  public class ConfigConverter
  {
    [MethodImpl]
    public static TNew ConvertConfig<TOld, TNew>(string relativePath, ISaveLoadObjectService iLoadObjectService = null) where TOld : IOldConvert<TNew> where TNew : SingleFileObject<TNew>, new()
    {
      try
      {
        if (!File.Exists(Environment.CurrentDirectory + relativePath))
        {
          return default(TNew);
        }
        // XML is the default loader; callers pass another service when the old file used a
        // different format.
        ISaveLoadObjectService objectService = iLoadObjectService ?? new SaveLoadObjectXML();
        TOld @object = objectService.LoadObject<TOld>(Environment.CurrentDirectory + relativePath);
        TNew newObject = @object.Convert();
        newObject.Save();
        // The old file is removed only after Save succeeds, so a failure earlier keeps it for a
        // later run.
        FileHelper.RemoveIfExists(Environment.CurrentDirectory + relativePath);
        return newObject;
      }
      catch (Exception ex)
      {
        // Errors are logged, not rethrown, so the caller gets the same default result as for a
        // missing file.
        Logger.Main.LogException($"Error when convert {typeof(TOld)} to {typeof(TNew)} from \n{relativePath}", ex);
      }
      return default(TNew);
    }

    [MethodImpl]
    public static ZenreVex.Config.ConfigColorMarkers ConvertConfigColorMarkers()
    {
      return ConfigConverter.ConvertConfig<ConvertFrom2_0Lib.Old.ConfigColorMarkers, ZenreVex.Config.ConfigColorMarkers>(@"\Config\colorMarkers.cg");
    }
  }
}
