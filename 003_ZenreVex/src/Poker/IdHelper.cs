// SKELETON
namespace ZenreVex.Poker
{
    public static class IdHelper { }
}
