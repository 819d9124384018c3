/*
 * Flag set with one bit per seat, from BB = 1 up to UTG = 512, so seats combine: SB | BB is 3, and
 * NoPos is the empty set.
 */
using System;

namespace ZenreVex.Poker
{
    [Flags]
    public enum Positions
    {
        UTG = 512,
        UTG1 = 256,
        UTG2 = 128,
        MP = 64,
        MP1 = 32,
        MP2 = 16,
        CO = 8,
        BTN = 4,
        SB = 2,
        BB = 1,
        /// <summary>No position: an empty set.</summary>
        NoPos = 0
    }
}
