using System;
using System.IO;
using Common.CompositeEvents;

namespace Common
{
    /// <summary>
    /// A settings object kept in one protobuf file of its own, Config\{type name}.cfg under the
    /// working directory.
    /// </summary>
    public class SingleFileObject<T> where T : SingleFileObject<T>, new()
    {
        public static string FilePath => Path.Combine(Environment.CurrentDirectory, "Config", typeof(T).Name + ".cfg");

        /// <summary>
        /// The saved object, or a new one with its defaults when nothing was saved or the file
        /// can't be read.
        /// </summary>
        public T Load()
        {
            return new SaveLoadObjectProto().TryLoadObject<T>(FilePath) ?? (T)this;
        }

        /// <summary>
        /// Writes the object and tells the subscribers of SingletonChanged that it changed.
        /// </summary>
        public void Save()
        {
            new SaveLoadObjectProto().SaveObject(FilePath, (T)this);
            Workflow.EventAggregator.GetEvent<SingletonChanged<T>>().Publish((T)this);
        }
    }
}
