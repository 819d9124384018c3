using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    /// <summary>
    /// The profiles chosen for the game type in ConfigGameTypes; null when none is chosen or the
    /// chosen one is not loaded.
    /// </summary>
    public class ProfilesForGametypeProvider : IProfileForGametypeProvider
    {
        public HudProfile GetHudProfile(GameType hand)
        {
            return ConfigGameTypes.I.GetHudProfileId(hand).GetEntity<HudProfile>();
        }

        public PopupProfile GetPopupProfile(GameType hand)
        {
            return ConfigGameTypes.I.GetPopupProfileId(hand).GetEntity<PopupProfile>();
        }
    }
}
