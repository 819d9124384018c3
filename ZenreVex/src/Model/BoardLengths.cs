/*
 * Integer constants, one each for flop, turn and river.
 */
namespace ZenreVex.Model
{
    public static class BoardLengths
    {
        public const int Flop = 23;
        public const int Turn = 13;
        public const int River = 13;
    }
}
