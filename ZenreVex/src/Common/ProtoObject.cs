/*
 * Empty root of the protobuf-net type hierarchy; it carries no data, and its ProtoInclude list
 * lets model types, including MultiEntity with its own subtypes, serialize and deserialize
 * polymorphically through one base type.
 */
using System;

// ReSharper disable once CheckNamespace
namespace ZenreVex.Common
{
    /// <summary>
    /// Tags 101 to 118 record which subtype was written; changing a tag-to-type pairing would make
    /// earlier serialized data read back as a different type or fail to load.
    /// </summary>
    [ProtoBuf.ProtoContract]
    [ProtoBuf.ProtoInclude(101, typeof(ZenreVex.Model.TextCellContent))]
    [ProtoBuf.ProtoInclude(102, typeof(ZenreVex.Model.StatsTable))]
    [ProtoBuf.ProtoInclude(103, typeof(ZenreVex.Model.StatPageItem))]
    [ProtoBuf.ProtoInclude(105, typeof(ZenreVex.Model.StatCellContent))]
    [ProtoBuf.ProtoInclude(106, typeof(ZenreVex.Model.NotesContainer))]
    [ProtoBuf.ProtoInclude(107, typeof(Common.MultiEntity))]
    [ProtoBuf.ProtoInclude(108, typeof(ZenreVex.Model.HandsContainer))]
    [ProtoBuf.ProtoInclude(109, typeof(ZenreVex.Model.PreflopDiagramOptions))]
    [ProtoBuf.ProtoInclude(110, typeof(ZenreVex.Model.Popup))]
    [ProtoBuf.ProtoInclude(111, typeof(ZenreVex.Model.PostflopDiagramCellContent))]
    [ProtoBuf.ProtoInclude(112, typeof(ZenreVex.Model.HandStrengthCardCell))]
    [ProtoBuf.ProtoInclude(113, typeof(ZenreVex.Model.HandStrengthCardOperator))]
    [ProtoBuf.ProtoInclude(114, typeof(ZenreVex.Model.HandStrengthCard))]
    [ProtoBuf.ProtoInclude(115, typeof(ZenreVex.Model.NotesIconCellContent))]
    [ProtoBuf.ProtoInclude(116, typeof(ZenreVex.Model.BadgeCellContent))]
    [ProtoBuf.ProtoInclude(117, typeof(ZenreVex.Model.HandsCounterCellContent))]
    [ProtoBuf.ProtoInclude(118, typeof(ZenreVex.Model.NicknameCellContent))]
    [Serializable]
    public class ProtoObject
    {
    }
}
