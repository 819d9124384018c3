/*
 * Looks up the HUD and popup profiles for a game type.
 */
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    public interface IProfileForGametypeProvider
    {
        HudProfile GetHudProfile(GameType hand);
        PopupProfile GetPopupProfile(GameType hand);
    }
}
