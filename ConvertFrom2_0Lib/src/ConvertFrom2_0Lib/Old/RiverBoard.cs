using System;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// River textures of the old model; A, KJ (a K, Q or J) and TLower (a T or lower) name the
  /// river card.
  /// </summary>
  [Flags]
  public enum RiverBoard : ulong
  {
    xxyyz = 0x1,
    xxxyz = 0x2,
    xxxyy = 0x4,
    xxxxy = 0x8,

    FiveFlushCardOnBoard = 0x10,
    FourFlushCardsOnBoard = 0x20,
    ThirdCardToFlush = 0x40,

    StraightOnBoard = 0x80,
    FourCardInRowWith1Gap = 0x100,
    RiverIsOvercard = 0x200,
    FourCardsInARow = 0x400,

    HighCardA = 0x800,
    HighCardK = 0x1000,
    HighCardQ = 0x2000,
    HighCardJ = 0x4000,
    HighCardT = 0x8000,
    HighCard9 = 0x10000,
    HighCard8 = 0x20000,
    HighCard72 = 0x40000,

    SecondCardK = 0x80000,
    SecondCardQ = 0x100000,
    SecondCardJ = 0x200000,
    SecondCardT = 0x400000,
    SecondCard9 = 0x800000,
    SecondCard8 = 0x1000000,
    SecondCard72 = 0x2000000,

    A = 0x4000000,
    KJ = 0x8000000,
    TLower = 0x10000000,
  }
}
