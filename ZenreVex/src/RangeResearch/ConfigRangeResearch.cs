/*
 * Keeps a lazily created shared instance, built from Load on first read of I, holding one
 * protobuf-serialized profile id.
 */
using ProtoBuf;

namespace ZenreVex.RangeResearch
{
    [ProtoContract]
    public class ConfigRangeResearch : global::Common.SingleFileObject<ConfigRangeResearch>
    {
        private static ConfigRangeResearch _I;
        public static ConfigRangeResearch I
        {
            get { return _I ?? (_I = new ConfigRangeResearch().Load()); }
        }

        /// <summary>
        /// Protobuf field number 1; zero unless Load supplies another value.
        /// </summary>
        [ProtoMember(1)]
        public int ReportPopupProfileId = 0;
    }
}
