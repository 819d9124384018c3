/*
 * Two flag enums, stored as ulong and marked for protobuf, describe flop and river boards as bit
 * sets. Each member is a distinct single bit, so a board's features combine with bitwise OR and
 * are tested by masking. Members cover pairing, suits, connectedness and the ranks of the high,
 * second, third or river card.
 */
namespace ZenreVex.Model
{
	[ProtoBuf.ProtoContract]
	[System.Flags]
	public enum FlopBoard : ulong
	{
		//Scare Cards
		/// <summary>
		/// Paired boards 
		/// </summary>
		ThreeOnBoard = 0x1,
		BoardPairedAboveThirdCard = 0x2,
		BoardPairedBelowThirdCard = 0x4,
		/// <summary>
		/// Flash-suited boards
		/// </summary>
		AllThreeCardsOfOneSuit = 0x8,
		ExactlyTwoCardsOfOneSuit = 0x10,
		AllThreeCardsOfDifferrentSuit = 0x20,
		/// <summary>
		/// Straight-heavy boards
		/// </summary>
		AllThreeCardsInARow = 0x40,
		CardsAreInARow1Gap = 0x80,
		CardsAreInARow2Gap = 0x100,
		AnyTwoCardsAreConnected = 0x200,
		TwoCardsAreGapped = 0x400,


		//Description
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

		
		ThirdCardQ = 0x4000000,
		ThirdCardJ = 0x8000000,
		ThirdCardT = 0x10000000,
		ThirdCard9 = 0x20000000,
		ThirdCard8 = 0x40000000,
		/// <summary>
		/// Highest flop bit, 2^31, so every flop value still fits in 32 bits.
		/// </summary>
		ThirdCard72 = 0x80000000,
	}

	

	/// <summary>
	/// Bits are not in declaration order: the river-card bits sit below the high-card bits, so
	/// build masks from member values, not from positions.
	/// </summary>
	[ProtoBuf.ProtoContract]
	[System.Flags]
	public enum RiverBoard : ulong
	{
		xxyyz = 0x1,
		xxxyz = 0x2,
		xxxyy = 0x4,
		xxxxy = 0x8,

		//Description
		HighCardA = 0x40000,
		HighCardK = 0x80000,
		HighCardQ = 0x100000,
		HighCardJ = 0x200000,
		HighCardT = 0x400000,
		HighCard9 = 0x800000,
		HighCard8 = 0x1000000,
		HighCard72 = 0x2000000,

		SecondCardK = 0x4000000,
		SecondCardQ = 0x8000000,
		SecondCardJ = 0x10000000,
		SecondCardT = 0x20000000,
		SecondCard9 = 0x40000000,
		SecondCard8 = 0x80000000,
		/// <summary>
		/// This is 2^32, past the 32-bit range, which is why this enum needs a ulong base.
		/// </summary>
		SecondCard72 = 0x100000000,

		RiverCardA = 0x400,
		RiverCardK = 0x800,
		RiverCardQ = 0x1000,
		RiverCardJ = 0x2000,
		RiverCardT = 0x4000,
		RiverCard9 = 0x8000,
		RiverCard8 = 0x10000,
		RiverCard72 = 0x20000,



		//Flash-Suited boards
		FiveFlushCardOnBoard = 0x10,
		FourFlushCardsOnBoard = 0x20,
		ThirdCardToFlush = 0x40,


		//Straight-heavy boards
		StraightOnBoard = 0x80,
		FourCardInRowWith1Gap = 0x100,
		RiverIsOvercard = 0x200,
		
		/// <summary>
		/// Bit 2^33, the highest value, declared last.
		/// </summary>
		FourCardsInARow = 0x200000000
	}
}
