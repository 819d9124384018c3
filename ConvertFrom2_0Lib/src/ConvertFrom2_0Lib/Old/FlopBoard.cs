using System;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// Flop textures of the old model, whose rank flags may cover several ranks: QJ is a Q or a J,
  /// T8 a T, 9 or 8.
  /// </summary>
  [Flags]
  public enum FlopBoard : ulong
  {
    ThreeOnBoard = 0x1,
    BoardPairedAboveThirdCard = 0x2,
    BoardPairedBelowThirdCard = 0x4,
    AllThreeCardsOfOneSuit = 0x8,
    ExactlyTwoCardsOfOneSuit = 0x10,
    AllThreeCardsOfDifferrentSuit = 0x20,
    AllThreeCardsInARow = 0x40,
    CardsAreInARow1Gap = 0x80,
    CardsAreInARow2Gap = 0x100,
    AnyTwoCardsAreConnected = 0x200,
    TwoCardsAreGapped = 0x400,

    HighCardA = 0x800,
    HighCardK = 0x1000,
    HighCardQJ = 0x2000,
    HighCardT8 = 0x4000,
    HighCard98 = 0x8000,
    HighCard72 = 0x10000,

    SecondCardK = 0x20000,
    SecondCardQJ = 0x40000,
    SecondCardT8 = 0x80000,
    SecondCard98 = 0x100000,
    SecondCard72 = 0x200000,

    ThirdCardQJ = 0x400000,
    ThirdCardT8 = 0x800000,
    ThirdCard72 = 0x1000000,
  }
}
