using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    /// <summary>
    /// Reads and writes the colour marker given to a player.
    /// </summary>
    public interface IColorMarkersProvider
    {
        ColorMarker GetMarker(NicknameRoom player);

        void SetMarker(NicknameRoom player, ColorMarker marker);
    }
}
