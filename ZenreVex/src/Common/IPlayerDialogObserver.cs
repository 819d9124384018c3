using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Common
{
    /// <summary>
    /// Told by a PlayerDialogViewModel which player or alias was picked.
    /// </summary>
    public interface IPlayerDialogObserver
    {
        void OnPlayerAliasSelected(PlayerAlias alias);

        void OnPlayerSelected(NicknameRoom player);
    }
}
