using System.IO;

namespace Common
{
    public class SaveLoadObjectJson : ISaveLoadObjectService
    {
        public T LoadObject<T>(string path)
        {
            return JsonHelper.Deserialize<T>(File.ReadAllText(path));
        }

        public void SaveObject<T>(string path, T obj)
        {
            // Creates the folder first, since File.WriteAllText throws when it is missing.
            DirectoryHelper.CreateIfNotExists(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonHelper.Serialize(obj));
        }
    }
}
