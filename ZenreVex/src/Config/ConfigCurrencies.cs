using System;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
    /// <summary>
    /// Currency settings: the currency amounts are shown in and the rates of euro and pound to the
    /// dollar. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigCurrencies : global::Common.SingleFileObject<ConfigCurrencies>
    {
        private static ConfigCurrencies config;

        public static ConfigCurrencies I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigCurrencies().Load());
            }
        }

        [ProtoMember(1)]
        public Currencies MainCurrency = Currencies.Dollar;

        /// <summary>
        /// Dollars for one euro.
        /// </summary>
        [ProtoMember(2)]
        public double EuroToUsdRatio = 1.08;

        /// <summary>
        /// Dollars for one pound.
        /// </summary>
        [ProtoMember(3)]
        public double PountToUsdRatio = 1.27;
    }
}
