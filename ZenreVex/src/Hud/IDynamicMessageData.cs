using System;

namespace ZenreVex.Hud
{
    /// <summary>
    /// One message of a side software about a hand on a table.
    /// </summary>
    public interface IDynamicMessageData
    {
        DynamicMessageTypes Type { get; set; }
        long GameNumber { get; set; }
        IntPtr TableHwnd { get; set; }
        string OriginalMessage { get; set; }
    }
}
