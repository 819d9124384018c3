namespace ZenreVex.DataView
{
    /// <summary>
    /// A stat as shown: its cases and opportunities, the percentage (null when there are no
    /// opportunities) and the text to display.
    /// </summary>
    public class StatValue
    {
        public int Cases;
        public int Opps;
        public double? Value;
        public string ValueString;
    }
}
