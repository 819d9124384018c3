// SKELETON
using System.Windows;
using ZenreVex.DataView;

namespace ZenreVex.Hud
{
    public class HudViewLogical : FrameworkElementLogical
    {
        public HudViewLogical(HudData hudData, Size hudAreaSize, Size tableSize, TableHudManager tableHudManager) { }
        public void Update(HudData hudData) { }
        public void OnTableSizeChanged(Size tableSize) { }
    }
}
