using System.IO;
using System.Linq;
using Common;

namespace ZenreVex.Config
{
    /// <summary>
    /// A settings page over one settings file: the page loads from its Config singleton and writes
    /// back into it, and the file is written only when the page changed something.
    /// </summary>
    public class ConfigViewModelBase<T> : ViewModelBase<T> where T : SingleFileObject<T>, new()
    {
        public ConfigViewModelBase(T model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        /// <summary>
        /// Writes the page into its settings and saves the file when they differ from what they
        /// were before.
        /// </summary>
        public void SaveIfChanged()
        {
            byte[] before = Serialize(Model);
            GetModel(Model);
            if (!before.SequenceEqual(Serialize(Model)))
                Model.Save();
        }

        /// <summary>
        /// Shows the default settings on the page; they reach the file on the next save.
        /// </summary>
        public void ResetToDefault()
        {
            SetModel(new T());
        }

        private static byte[] Serialize(T model)
        {
            using (var stream = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(stream, model);
                return stream.ToArray();
            }
        }
    }
}
