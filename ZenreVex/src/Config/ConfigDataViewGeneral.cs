using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Config
{
    /// <summary>
    /// General settings of how stat values are shown. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigDataViewGeneral : global::Common.SingleFileObject<ConfigDataViewGeneral>
    {
        private static ConfigDataViewGeneral config;

        public static ConfigDataViewGeneral I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigDataViewGeneral().Load());
            }
        }

        /// <summary>
        /// Shows a value of 100 as "99", so a stat never takes three digits.
        /// </summary>
        [ProtoMember(1)]
        public bool Display99InsteadOf100;

        /// <summary>
        /// Values up to this one are shown with one decimal, larger ones as whole numbers.
        /// </summary>
        [ProtoMember(2)]
        public double MaxValueToDisplayOneDecimal = 10;

        /// <summary>
        /// Opportunity counts up to this one are shown beside the value.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public int MaxOppsToShowOpps = 30;

        /// <summary>
        /// Shows the opportunity count in brackets.
        /// </summary>
        [ProtoMember(4)]
        public bool IsOpportunitiesInScopes;

        [ProtoMember(5, IsRequired = true)]
        public double OppsFontSize = 8;

        [ProtoMember(6, IsRequired = true)]
        public string OppsForegroundBrush = "#FF9E9E9E";

        /// <summary>
        /// Stats with fewer opportunities are faded to StatOpacityInCaseOfSmallSample.
        /// </summary>
        [ProtoMember(7, IsRequired = true)]
        public int MaxOppsToEnableStatOpacity = 10;

        [ProtoMember(8, IsRequired = true)]
        public double StatOpacityInCaseOfSmallSample = 0.6;
    }
}
