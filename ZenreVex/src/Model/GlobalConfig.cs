namespace ZenreVex.Model
{
    public static class GlobalConfig
    {
        /// <summary>
        /// Whether entities created through a factory may stay base entities, the ones shipped
        /// with the program. Off unless a build for making the shipped entities turns it on.
        /// </summary>
        public static bool AllowCreateBaseEntities;
    }
}
