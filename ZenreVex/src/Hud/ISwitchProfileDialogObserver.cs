using ZenreVex.Model;

namespace ZenreVex.Hud
{
    /// <summary>
    /// Hears the choice made in the dialog that switches the HUD profile or the game type of a
    /// table.
    /// </summary>
    public interface ISwitchProfileDialogObserver
    {
        void OnProfileSwitched(GameTypeOption gameType, int profileId);

        void OnGameTypeSwitched(GameTypeOption gameType, int profileId);
    }
}
