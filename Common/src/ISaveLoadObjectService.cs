using System;

namespace Common
{
    /// <summary>
    /// Writes an object to a file and reads it back in one format.
    /// </summary>
    public interface ISaveLoadObjectService
    {
        T LoadObject<T>(string path);

        void SaveObject<T>(string path, T obj);
    }

    public static class SaveLoadObjectServiceExtensions
    {
        /// <summary>
        /// Like LoadObject, but gives default instead of throwing when the file is missing or
        /// unreadable.
        /// </summary>
        public static T TryLoadObject<T>(this ISaveLoadObjectService service, string path)
        {
            try
            {
                return service.LoadObject<T>(path);
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
