using System.IO;
using System.Xml.Serialization;

namespace Common
{
    public class SaveLoadObjectXML : ISaveLoadObjectService
    {
        public T LoadObject<T>(string path)
        {
            using (var stream = File.OpenRead(path))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        public void SaveObject<T>(string path, T obj)
        {
            DirectoryHelper.CreateIfNotExists(Path.GetDirectoryName(path));
            using (var stream = File.Create(path))
                new XmlSerializer(typeof(T)).Serialize(stream, obj);
        }
    }
}
