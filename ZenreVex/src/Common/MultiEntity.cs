/*
 * Shared protobuf-net base for named, optionally pack-bound model entities such as filters,
 * profiles, templates and badges. It adds identity, description and pack fields to ProtoObject,
 * sorts by name and displays as its name.
 */
using System;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Model;

namespace ZenreVex.Common
{
    /// <summary>
    /// Each ProtoInclude tag names the subtype on the wire, so tags 10 to 25 must stay bound to the
    /// same types for stored data to read back.
    /// </summary>
    [ProtoBuf.ProtoContract]
    [ProtoBuf.ProtoInclude(10, typeof(Filter))]
    [ProtoBuf.ProtoInclude(11, typeof(FilterGroup))]
    [ProtoBuf.ProtoInclude(12, typeof(StatPage))]
    [ProtoBuf.ProtoInclude(13, typeof(HudProfile))]
    [ProtoBuf.ProtoInclude(14, typeof(PopupProfile))]
    [ProtoBuf.ProtoInclude(15, typeof(PlayerTypeProfile))]
    [ProtoBuf.ProtoInclude(16, typeof(TemplatedBorder))]
    [ProtoBuf.ProtoInclude(17, typeof(TemplatedBackground))]
    [ProtoBuf.ProtoInclude(18, typeof(TemplatedFont))]
    [ProtoBuf.ProtoInclude(19, typeof(Template<BorderOptions>))]
    [ProtoBuf.ProtoInclude(20, typeof(Template<FontOptions>))]
    [ProtoBuf.ProtoInclude(21, typeof(Template<CellBackground>))]
    [ProtoBuf.ProtoInclude(22, typeof(ExpressionStat))]
    [ProtoBuf.ProtoInclude(23, typeof(Badge))]
    [ProtoBuf.ProtoInclude(24, typeof(RangeResearch.RangeReport))]
    [ProtoBuf.ProtoInclude(25, typeof(PlayerAlias))]
    [Serializable]
    public class MultiEntity : ProtoObject, IComparable<MultiEntity>, IHasId
    {
        [ProtoBuf.ProtoMember(1)]
        public int Id { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public string Name { get; set; }

        [ProtoBuf.ProtoMember(3)]
        public bool IsBase { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public string Description { get; set; }

        [ProtoBuf.ProtoMember(5)]
        public string PackId;
        [ProtoBuf.ProtoMember(6)]
        public string PackName;

        [ProtoBuf.ProtoMember(7)]
        public bool IsHiddenInEditor;
        [ProtoBuf.ProtoMember(8)]
        public bool ShouldBeRemovedIfNotPurchased;

        /// <summary>
        /// An entity counts as locked whenever PackId holds non-whitespace text.
        /// </summary>
        public bool IsLocked => !string.IsNullOrWhiteSpace(PackId);

        /// <summary>
        /// Has no ProtoMember tag, so protobuf serialization does not carry it.
        /// </summary>
        private string pathDirectory;
        public string PathDirectory
        {
            get { return pathDirectory; }
            set { pathDirectory = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(MultiEntity other)
        {
            // A null other sorts before this instance.
            if (other == null)
                return 1;

            // Ordinal, case-sensitive order: "Zeta" sorts before "alpha" because 'Z' is 90 and 'a'
            // is 97; a null Name sorts first.
            return string.Compare(Name, other.Name, StringComparison.Ordinal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return Name;
        }
    }
}
