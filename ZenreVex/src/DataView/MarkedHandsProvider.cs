namespace ZenreVex.DataView
{
    /// <summary>
    /// The hands the user marked. No hand can be marked in this version, so loading finds none.
    /// </summary>
    public class MarkedHandsProvider : IMarkedHandsProvider
    {
        public MarkedHandsProvider Load()
        {
            return this;
        }
    }
}
