using ProtoBuf;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// A postflop diagram dropped on a stats table: the diagram, how many columns and rows it
    /// takes, and the cell it is dropped on. Kept in the editor settings as the last diagram added.
    /// </summary>
    [ProtoContract]
    public class PostflopDiagramDragInfo
    {
        [ProtoMember(1)]
        public PostflopDiagramCellContent Diagram;

        [ProtoMember(2)]
        public int Columns;

        [ProtoMember(3)]
        public int Rows;

        [ProtoMember(4)]
        public int DropColumn;

        [ProtoMember(5)]
        public int DropRow;
    }
}
