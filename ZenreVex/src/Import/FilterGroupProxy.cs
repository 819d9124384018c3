using ZenreVex.Model;

namespace ZenreVex.Import
{
    /// <summary>
    /// A postflop diagram group as the statistics build checks it: the group, the id its hands
    /// are kept under, and the filter a hand has to pass to fall into it.
    /// </summary>
    public class FilterGroupProxy
    {
        public FilterGroup FilterGroup;
        public short ShortId;
        public FilterCheckProxy FilterCheckProxy;
    }
}
