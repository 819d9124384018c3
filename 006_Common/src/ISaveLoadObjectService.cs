namespace Common
{
    /// <summary>
    /// Writes an object to a file and reads it back in one format.
    /// </summary>
    public interface ISaveLoadObjectService
    {
        T LoadObject<T>(string path);

        /// <summary>
        /// Like LoadObject, but gives default instead of throwing when the file is missing or
        /// unreadable.
        /// </summary>
        T TryLoadObject<T>(string path);

        void SaveObject<T>(string path, T obj);
    }
}
