using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    /// <summary>
    /// The profiles chosen for the game type in ConfigGameTypes; when none is chosen or the chosen
    /// one is not loaded, the first one, the one its editor opens.
    /// </summary>
    public class ProfilesForGametypeProvider : IProfileForGametypeProvider
    {
        public HudProfile GetHudProfile(GameType hand)
        {
            return ConfigGameTypes.I.GetHudProfileId(hand).GetEntity<HudProfile>() ?? Workflow.Get<Repository<HudProfile>>()?.ListObjects.FirstOrDefault();
        }

        public PopupProfile GetPopupProfile(GameType hand)
        {
            return ConfigGameTypes.I.GetPopupProfileId(hand).GetEntity<PopupProfile>() ?? Workflow.Get<Repository<PopupProfile>>()?.ListObjects.FirstOrDefault();
        }
    }
}
