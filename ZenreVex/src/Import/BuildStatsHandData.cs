using System.Collections.Generic;

namespace ZenreVex.Import
{
    /// <summary>
    /// What one hand gives each player who played it.
    /// </summary>
    public class BuildStatsHandData
    {
        public List<PlayerCheckData> PlayerDatas = new List<PlayerCheckData>();
    }
}
