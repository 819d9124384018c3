using System;
using Common;
using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// An item placed on a stat page.
    /// </summary>
    [ProtoContract]
    public class StatPageItem : ProtoObject
    {
        /// <summary>What the item shows: a stats table, a cell content, a popup of its own, ...</summary>
        [ProtoMember(1)]
        public ProtoObject Content;

        [ProtoMember(2)]
        public bool IsDisplayOptionsHidden;

        /// <summary>Names the item in the saved HUD positions.</summary>
        [ProtoMember(3)]
        public Guid Guid = Guid.NewGuid();

        // The bounds are stored as their numbers and read as a WPF Rect through
        // StatPageItemExtensions.Bounds, so the stored model names no WPF type. A NaN size means the
        // item sizes itself to its content.
        [ProtoMember(4)]
        internal double _x;
        [ProtoMember(5)]
        internal double _y;
        [ProtoMember(6, IsRequired = true)]
        internal double _width = double.NaN;
        [ProtoMember(7, IsRequired = true)]
        internal double _height = double.NaN;

        /// <summary>
        /// When the item shows; null for the default options (always).
        /// </summary>
        public DisplayOptions DisplayOptions;

        public BorderOptions Border = new BorderOptions();

        // The display options and the border are stored as protobuf messages of their own, in
        // bytes, so that preparing the serializer of the model objects never reflects over them:
        // both name WPF types (description inlines, BorderThickness), which cannot be loaded where
        // WPF is missing.
        [ProtoMember(8)]
        private byte[] DisplayOptionsData
        {
            get => DisplayOptions == null ? null : ProtoHelper.SerializeToBytes(DisplayOptions);
            set => DisplayOptions = value == null ? null : ProtoHelper.Deserialize<DisplayOptions>(value);
        }

        [ProtoMember(9)]
        private byte[] BorderData
        {
            get => Border == null ? null : ProtoHelper.SerializeToBytes(Border);
            set => Border = value == null ? null : ProtoHelper.Deserialize<BorderOptions>(value);
        }

        public DisplayOptions GetOrCreateDisplayOptions()
        {
            return DisplayOptions ?? (DisplayOptions = new DisplayOptions());
        }
    }
}
