namespace ZenreVex.Model
{
    /// <summary>
    /// What a player's hand makes with the board on a street; each member is a single bit, so a
    /// filter combines several with OR.
    /// </summary>
    [System.Flags]
    public enum HandValues
    {
        /// <summary>No hole card adds to what the board makes on its own.</summary>
        Air = 0x1,
        /// <summary>A hole card pairs the lowest board rank.</summary>
        LowPair = 0x2,
        /// <summary>A hole card pairs a board rank between the highest and the lowest.</summary>
        MiddlePair = 0x4,
        /// <summary>A hole card pairs the highest board rank.</summary>
        TopPair = 0x8,
        /// <summary>A pocket pair below the lowest board rank.</summary>
        PocketLowPair = 0x10,
        /// <summary>A pocket pair between the lowest and the highest board rank.</summary>
        PocketMiddlePair = 0x20,
        /// <summary>A pocket pair above the highest board rank.</summary>
        OverPair = 0x40,
        /// <summary>Both hole cards pair board ranks, neither of them the highest.</summary>
        WorseTwoPair = 0x80,
        /// <summary>Both hole cards pair board ranks: the highest and one below the second.</summary>
        MiddleTwoPair = 0x100,
        /// <summary>Both hole cards pair the two highest board ranks.</summary>
        BestTwoPair = 0x200,
        /// <summary>One hole card with a pair on the board.</summary>
        Trips = 0x400,
        /// <summary>A pocket pair with one board card of its rank.</summary>
        Set = 0x800,
        Straight = 0x1000,
        Flush = 0x2000,
        FullHouse = 0x4000,
        Quads = 0x8000,
        StraightFlush = 0x10000,
        /// <summary>The player's cards are not known.</summary>
        UNKNOWN = 0x20000
    }
}
