using System.Windows;

namespace ZenreVex.Hud
{
    public static class HudScaleHelper
    {
        /// <summary>
        /// The table size a scaled HUD is laid out for; it is then scaled to the table's real size.
        /// </summary>
        public static readonly Size BaseTableSize = new Size(800, 600);
    }
}
