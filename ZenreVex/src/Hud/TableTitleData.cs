namespace ZenreVex.Hud
{
    /// <summary>
    /// What the title of a table window tells about the table.
    /// </summary>
    public class TableTitleData
    {
        public string TableTitle;
        public string TableName;
        public bool IsCap;
        public bool IsOmaha;
        public bool IsHoldem;
        public bool IsLimit;
        public bool IsPotLimit;
        public bool IsTourney;
        public bool IsZoom;
    }
}
