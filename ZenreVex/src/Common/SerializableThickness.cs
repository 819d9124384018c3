/*
 * Stores four edge widths as plain protobuf fields and converts them to a WPF Thickness for
 * layout.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace ZenreVex.Common
{
    [ProtoBuf.ProtoContract]
    [Serializable]
    public partial class SerializableThickness
    {
        /// <summary>
        /// Tags 1 to 4 fix the wire order Left, Top, Right, Bottom.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public double Left;
        [ProtoBuf.ProtoMember(2)]
        public double Top;
        [ProtoBuf.ProtoMember(3)]
        public double Right;
        [ProtoBuf.ProtoMember(4)]
        public double Bottom;

        /// <summary>
        /// Leaves every edge at 0, so IsDefault is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerializableThickness()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SerializableThickness(double edge) : this(edge, edge, edge, edge)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double MaxEdgeValue()
        {
            // E.g. edges 1, 4, 2, 3 give 4.
            return Math.Max(Math.Max(Left, Top), Math.Max(Right, Bottom));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Thickness ToThickness()
        {
            return new Thickness(Left, Top, Right, Bottom);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsDefault()
        {
            // Exact zero comparison; a tiny nonzero edge such as 1e-9 is not default.
            return Left == 0 && Right == 0 && Top == 0 && Bottom == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Uses the same edge order as ToThickness.
            return $"{Left},{Top},{Right},{Bottom}";
        }
    }
}
