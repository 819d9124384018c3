using System;
using System.IO;

namespace Common
{
    public class SaveLoadObjectJson : ISaveLoadObjectService
    {
        public T LoadObject<T>(string path)
        {
            return JsonHelper.Deserialize<T>(File.ReadAllText(path));
        }

        public T TryLoadObject<T>(string path)
        {
            try
            {
                return LoadObject<T>(path);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public void SaveObject<T>(string path, T obj)
        {
            DirectoryHelper.CreateIfNotExists(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonHelper.Serialize(obj));
        }
    }
}
