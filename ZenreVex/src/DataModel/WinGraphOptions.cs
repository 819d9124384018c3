using ZenreVex.DataView;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// What a win graph shows: the unit of its amounts and which of its lines are drawn.
    /// </summary>
    public class WinGraphOptions
    {
        public AmountUnits AmountUnits = AmountUnits.BigBlind;
        public bool IsNetWonShown = true;
        public bool IsWonAtSdShown = true;
        public bool IsWonWithoutSdShown = true;
        public bool IsAllinEvShown = true;
    }
}
