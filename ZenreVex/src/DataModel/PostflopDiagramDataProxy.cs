using System.Collections.Generic;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// The hands of a postflop diagram by group, for the groups asked for, and the stat they came
    /// from.
    /// </summary>
    public class PostflopDiagramDataProxy
    {
        public StatData StatData;
        public Dictionary<int, List<PostflopCellHandData>> HandsByGroups = new Dictionary<int, List<PostflopCellHandData>>();
    }
}
