using System.Collections.Generic;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// The ids of the hands of a preflop diagram by cell number, raises and calls apart.
    /// </summary>
    public class PreflopDiagramDataProxy
    {
        public Dictionary<byte, List<int>> RaiseHands = new Dictionary<byte, List<int>>();
        public Dictionary<byte, List<int>> CallHands = new Dictionary<byte, List<int>>();

        /// <summary>The raise or call hands of the cell; an empty list when it has none.</summary>
        public List<int> GetHands(bool isRaise, byte cellNmb)
        {
            List<int> hands;
            return (isRaise ? RaiseHands : CallHands).TryGetValue(cellNmb, out hands) ? hands : new List<int>();
        }
    }
}
