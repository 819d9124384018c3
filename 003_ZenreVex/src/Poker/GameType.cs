namespace ZenreVex.Poker
{
    public class GameType
    {
    }
}
