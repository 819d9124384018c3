/*
 * Reduces a hand stage to a two-way label: Preflop gives "Preflop", and every other value gives
 * "Postflop".
 */
using System.Runtime.CompilerServices;

namespace ZenreVex.Poker
{
    public static class HandStageExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToAbbr(this HandStage stage)
        {
            return stage == HandStage.Preflop ? "Preflop" : "Postflop";
        }
    }
}
