// SKELETON
namespace ZenreVex.Hud
{
    public interface ISwitchProfileDialogObserver { }
}
