using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Config
{
    /// <summary>
    /// The display options new postflop diagram cells take. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigPostflopDiagram : global::Common.SingleFileObject<ConfigPostflopDiagram>
    {
        private static ConfigPostflopDiagram config;

        public static ConfigPostflopDiagram I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigPostflopDiagram().Load());
            }
        }

        [ProtoMember(1)]
        public bool IsVertical;

        [ProtoMember(2)]
        public bool ShowPercents;

        [ProtoMember(3)]
        public bool ShowHandsCount;

        /// <summary>
        /// On by default, as in PostflopDiagramCellContent.Default; always written, so a saved
        /// false is not read back as true.
        /// </summary>
        [ProtoMember(4, IsRequired = true)]
        public bool ShowWeakHandsPercent = true;

        [ProtoMember(5)]
        public bool IndicatorsHasEqualSizes;

        [ProtoMember(6)]
        public bool DivideValuesByWtsd;
    }
}
