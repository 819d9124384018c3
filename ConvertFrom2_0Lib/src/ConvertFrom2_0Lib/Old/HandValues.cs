using System;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// Hand values of the old model; TwoPairOrTrips stands where the current model tells the two
  /// pairs and trips apart.
  /// </summary>
  [Flags]
  public enum HandValues
  {
    Air = 0x1,
    LowPair = 0x2,
    MiddlePair = 0x4,
    TopPair = 0x8,
    PocketLowPair = 0x10,
    PocketMiddlePair = 0x20,
    OverPair = 0x40,
    TwoPairOrTrips = 0x80,
    Set = 0x100,
    Straight = 0x200,
    Flush = 0x400,
    FullHouse = 0x800,
    Quads = 0x1000,
    StraightFlush = 0x2000,
  }
}
