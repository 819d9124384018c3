// SKELETON
using System.Collections.Generic;

namespace ZenreVex.Hud
{
    public class HudData
    {
        public ParseAndProcess.Hand Hand;
        public HandSources HandSource;
        public Model.GameTypeOption GameTypeOption;
        public Model.HudProfile HudProfile;
        public Model.PopupProfile MainPopupProfile;
        public List<DataModel.PlayerDynamicDisplayData> PlayerDynamicDisplayDatas;
    }
}
