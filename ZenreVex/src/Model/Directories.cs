using System;

namespace ZenreVex.Model
{
    public static class Directories
    {
        /// <summary>
        /// The working directory; the entity folders of PathsProvider lie under it.
        /// </summary>
        public static string Root => Environment.CurrentDirectory;
    }
}
