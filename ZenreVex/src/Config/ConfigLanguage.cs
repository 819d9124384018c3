using System;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ZenreVex.Telemetry;

namespace ZenreVex.Config
{
    /// <summary>
    /// The language the program is shown in. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigLanguage : global::Common.SingleFileObject<ConfigLanguage>
    {
        private static ConfigLanguage config;

        public static ConfigLanguage I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigLanguage().Load());
            }
        }

        /// <summary>
        /// Defaults to the language of the system. Always written, so a saved English is not read
        /// back as the default on a Russian system.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public Language Language = LanguageHelper.GetDefaultLanguage();

        /// <summary>
        /// The language when it is not the system's; none when it is.
        /// </summary>
        public Languages? CustomLanguage => Language == LanguageHelper.GetDefaultLanguage()
            ? (Languages?)null
            : Language == Language.Russian ? Languages.Rus : Languages.Eng;
    }
}
