using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;
using ProtoBuf;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Settings the HUD and popup editor keeps between sessions. Stored as one file through
    /// protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigPopupHudEditor : global::Common.SingleFileObject<ConfigPopupHudEditor>
    {
        private static ConfigPopupHudEditor config;

        public static ConfigPopupHudEditor I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigPopupHudEditor().Load());
            }
        }

        /// <summary>
        /// The table sizes last chosen in the add-table dialog, the latest first.
        /// </summary>
        [ProtoMember(1)]
        public List<TableSize> LastAddedTableSizes = new List<TableSize>();

        /// <summary>
        /// The hand history last set for the replayer's HUD preview.
        /// </summary>
        [ProtoMember(2)]
        public string PreviewedHandHistory;

        /// <summary>
        /// The postflop diagram last added to a table, added again by the table's Add command.
        /// </summary>
        [ProtoMember(3)]
        public PostflopDiagramDragInfo LastPostflopDiagramInfo = new PostflopDiagramDragInfo
        {
            Diagram = PostflopDiagramCellContent.Default.CloneByProto(),
            Columns = 1,
            Rows = 1
        };
    }
}
