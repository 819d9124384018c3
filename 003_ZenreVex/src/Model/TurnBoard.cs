// SKELETON
namespace ZenreVex.Model
{
    public enum TurnBoard { }
}
