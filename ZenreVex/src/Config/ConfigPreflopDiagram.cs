using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Config
{
    /// <summary>
    /// Where the preflop diagram shows its alternative (second) range. Stored as one file through
    /// protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigPreflopDiagram : global::Common.SingleFileObject<ConfigPreflopDiagram>
    {
        private static ConfigPreflopDiagram config;

        public static ConfigPreflopDiagram I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigPreflopDiagram().Load());
            }
        }

        // Settings before 3.1.17; Update3_1_17 turns them into the Display... ones below.

        [ProtoMember(1)]
        public bool DoNotDisplaySecondDiagramAtAll;

        [ProtoMember(2)]
        public bool DoNotDisplayDoubleDiagramInHUD;

        [ProtoMember(3)]
        public bool DoNotDisplaySecondDiagramInMainPopup;

        [ProtoMember(4)]
        public bool DisplaySecondDiagramSeparateInStatsPopup;

        // The true defaults are always written, so a saved false is not read back as true.

        [ProtoMember(5, IsRequired = true)]
        public bool DisplayAlternativeRangeInHUD = true;

        [ProtoMember(6, IsRequired = true)]
        public bool DisplayAlternativeRangeInPopups = true;

        [ProtoMember(7, IsRequired = true)]
        public bool DisplayAlternativeRangeInStatInfo = true;

        /// <summary>
        /// Shows the alternative range in the stat info as a diagram of its own.
        /// </summary>
        [ProtoMember(8)]
        public bool SeparateAlternativeRangeInStatInfo;
    }
}
