using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    /// <summary>
    /// A regular is a player whose colour marker is a regulars' one; a player without a marker is
    /// not a regular.
    /// </summary>
    public class RegHelper : IRegHelper
    {
        private readonly IColorMarkersProvider _colorMarkersProvider;

        public RegHelper(IColorMarkersProvider colorMarkersProvider)
        {
            _colorMarkersProvider = colorMarkersProvider;
        }

        public bool IsReg(string nickname, Rooms room, GameTypeOption gameTypeOption)
        {
            return _colorMarkersProvider.GetMarker(nickname.ToNicknameRoom(room))?.IsReg ?? false;
        }
    }
}
