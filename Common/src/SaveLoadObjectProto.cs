using System.IO;
using ProtoBuf.Meta;

namespace Common
{
    /// <summary>
    /// Protobuf files, through the given type model or the default one.
    /// </summary>
    public class SaveLoadObjectProto : ISaveLoadObjectService
    {
        private readonly RuntimeTypeModel _model;

        public SaveLoadObjectProto(RuntimeTypeModel model = null)
        {
            // Resolved once here, so every load and save uses the same model.
            _model = model ?? RuntimeTypeModel.Default;
        }

        public T LoadObject<T>(string path)
        {
            using (var stream = File.OpenRead(path))
                return _model.Deserialize<T>(stream);
        }

        public void SaveObject<T>(string path, T obj)
        {
            // Creates the folder first; File.Create throws DirectoryNotFoundException otherwise.
            DirectoryHelper.CreateIfNotExists(Path.GetDirectoryName(path));
            // File.Create overwrites any existing file at the path.
            using (var stream = File.Create(path))
                _model.Serialize(stream, obj);
        }
    }
}
