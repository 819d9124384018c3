using System.Collections.Generic;
using ZenreVex.Config;

namespace ZenreVex.Hud
{
    /// <summary>
    /// HUD facts sent with telemetry events.
    /// </summary>
    public static class HudTelemetry
    {
        /// <summary>
        /// The HUD settings in effect, as telemetry properties.
        /// </summary>
        public static Dictionary<string, string> GetProperties()
        {
            return new Dictionary<string, string>
            {
                {"Hud logging", ConfigLogging.I.EnableHudLogging.ToString()},
                {"Alternative range in HUD", ConfigPreflopDiagram.I.DisplayAlternativeRangeInHUD.ToString()}
            };
        }
    }
}
