// SKELETON
namespace ZenreVex.Hud
{
    public enum HandSources { Dynamic, Replayer }
}
