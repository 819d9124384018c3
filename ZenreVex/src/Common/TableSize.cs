/*
 * Row and column counts of a table, with value equality, plus event arguments carrying one.
 */
using System;
using Common;

namespace ZenreVex.Common
{
    [ProtoBuf.ProtoContract]
    [Serializable]
    public class TableSize : IEquatable<TableSize>
    {
        [ProtoBuf.ProtoMember(1)]
        public int Rows { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public int Columns { get; set; }

        public bool Equals(TableSize other)
        {
            // Only this overload compares values; == and object.Equals still compare references.
            return other != null && other.Rows == Rows && other.Columns == Columns;
        }
    }

    public class TableSizeEventArgs : EventArgs
    {
        public TableSize TableSize;
    }
}
