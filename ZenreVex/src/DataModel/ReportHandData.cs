/*
 * Packs one player's result in one poker hand into a compact record that protobuf can serialize.
 * Most attributes are not separate fields but bit ranges inside the two 64-bit members BitData and
 * FilterData. Each one is exposed through a property whose getter extracts its range and whose
 * setter writes a new long back through BitHelper. FromHand reads a Hand, one PlayerInHand and a
 * stats repository, and fills every field, scaling money to cents for cash games. CompareTo orders
 * records by time, and DollarToUnits converts an integer amount into the requested AmountUnits.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using ZenreVex.DataView;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ProtoBuf;
using Math = System.Math;

namespace ZenreVex.DataModel
{
  /// <summary>
  /// ProtoMember numbers are the protobuf field tags written to the wire, so renumbering or reusing
  /// a tag makes previously serialized records read back into the wrong fields. Because this is a
  /// struct, setting a property on a copy leaves the original's BitData and FilterData unchanged.
  /// </summary>
  [ProtoContract]
  public struct ReportHandData : IComparable<ReportHandData>
  {
    #region proto members
    [ProtoMember(1)] public DateTime Date;
    [ProtoMember(2)] public int      HandId;
    /// <summary>
    /// AmountWon, AllInEvDiff, BBAmount and InitialStackSize use the scale FromHand chooses: cents
    /// for cash games (the amount times 100, rounded) and whole chips for tournaments. Comparing a
    /// cash record's amount with a tournament record's amount therefore compares cents with chips.
    /// </summary>
    [ProtoMember(3)] public int      AmountWon;
    [ProtoMember(4)] public int      AllInEvDiff;
    [ProtoMember(5)] public int      TableNameMask;
    [ProtoMember(6)] public int      BBAmount;
    [ProtoMember(7)] public int      InitialStackSize;
    /// <summary>
    /// Holds the highest Vpip among non-regular players found by FromHand, truncated by the byte
    /// cast, or 0 when none of them had stats.
    /// </summary>
    [ProtoMember(8)] public byte     MaxFishVpip;

    // Data is in Bits (they start from 0)  -64 bits max
    // <id_description>: <bit_count>
    // IsZoom:                    1       //1
    // IsCap:                     1       //2
    // IsLimit:                   1       //3
    // FishPositions:             10      //13
    // Position:                  4       //17
    // Room (old format):         4       //21
    // TableSize:                 3       //24
    // InitialPlayersCount:       3       //27
    // WentToSd :                 1       //28
    // IsTourney:                 1       //29
    // IsPotLimit:                1       //30
    // Currency:                  3       //33
    // TableSize is 10:           1       //34
    // InitialPlayersCount is 10: 1       //35
    // IsOmaha:                   1       //36
    // ConverterRoomId:           7       //43
    [ProtoMember(9)] public long BitData;

    /// <summary>
    /// Only FromHand's tournament branch assigns this; cash records keep the default 0.
    /// </summary>
    [ProtoMember(10)] public int TournamentId;

    // <id_description>:                       <bit_count>      //total 64
    // PreflopActionRow:                         5              //5
    // FlopActionRow:                            6              //11  
    // TurnActionRow:                            6              //17
    // RiverActionRow:                           6              //23
    // HoleCardsCellNmb:                         16             //39
    // LastStreet:                               2              //41
    // AllInStreetFlag:                          1              //42  
    // AllInStreet:                              2              //44
    // IsInPositionFlop:                         1              //45
    // IsOutOfPositionFlop:                      1              //46
    // WonHand:                                  1              //47
    // PreflopActionFacing:                      4              //51
    // Players Count on Flop:                    2              //53
    // Somebody posted BbOutOfQueue:             1              //54
    // Position of first raiser (bit position):  4              //58  (max 14)
    [ProtoMember(11)] public long FilterData;
    #endregion

    /// <summary>
    /// Every property below is a view over BitData or FilterData, so all such state lives in the
    /// two proto members. The BitHelper arguments are the bit count followed by the starting
    /// offset, matching the layout tables above. IsZoom, IsCap and IsLimit occupy single bits 0, 1
    /// and 2.
    /// </summary>
    public bool IsZoom
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return BitHelper.GetBoolFromBits(BitData, 0);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        BitData = BitHelper.SetBool(BitData, 0, value);
      }
    }

    public bool IsCap
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return BitHelper.GetBoolFromBits(BitData, 1);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        BitData = BitHelper.SetBool(BitData, 1, value);
      }
    }

    public bool IsLimit
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return BitHelper.GetBoolFromBits(BitData, 2);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        BitData = BitHelper.SetBool(BitData, 2, value);
      }
    }

    /// <summary>
    /// Not stored: derived on each read from the FishPositions mask through BitHelper.GetBitsCount.
    /// </summary>
    public int FishCount
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return BitHelper.GetBitsCount((int)FishPositions, true);
      }
    }

    /// <summary>
    /// A 10-bit mask at offset 3, so only Positions flags in the low ten bits fit. FromHand builds
    /// it by OR-ing the position of every non-regular player.
    /// </summary>
    public Positions FishPositions
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return (Positions)BitHelper.GetBits(BitData, 10, 3);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        BitData = BitHelper.SetBits(BitData, (int)value, 10, 3);
      }
    }

    /// <summary>
    /// Stores only the exponent of a single-flag Positions value, in 4 bits at offset 13. The
    /// setter takes log base 2 and the getter shifts 1 back by it, e.g. 8 is stored as 3 and read
    /// as 1 &lt;&lt; 3 = 8. The value must therefore have exactly one flag set.
    /// </summary>
    public Positions Position
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return (Positions)(1 << (int)BitHelper.GetBits(BitData, 4, 13));
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        BitData = BitHelper.SetBits(BitData, (int)Math.Log((int)value, 2), 4, 13);
      }
    }

    /// <summary>
    ///   10+ means parsed with ending of hand with fold of remaining players
    /// </summary>
    public int TableSize
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        // Bit 33 is a separate flag for ten seats, because the 3-bit field at offset 21 holds only
        // 0 to 7, i.e. sizes 2 through 9 after the +2.
        if (BitHelper.GetBoolFromBits(BitData, 33))
          return 10;
        return (int)BitHelper.GetBits(BitData, 3, 21) + 2;
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        if (value == 10)
        {
          BitData = BitHelper.SetBool(BitData, 33, true);
          return;
        }

        // Sizes are stored minus 2; a six-seat table stores 4, which the getter turns back into 6.
        BitData = BitHelper.SetBits(BitData, value - 2, 3, 21);
      }
    }

    /// <summary>
    ///   10+ means parsed with ending of hand with fold of remaining players
    /// </summary>
    public int InitialPlayersCount
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        // Same scheme as TableSize, using flag bit 34 and the 3-bit field at offset 24.
        if (BitHelper.GetBoolFromBits(BitData, 34))
          return 10;
        return (int)BitHelper.GetBits(BitData, 3, 24) + 2;
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        if (value == 10)
        {
          BitData = BitHelper.SetBool(BitData, 34, true);
          return;
        }

        BitData = BitHelper.SetBits(BitData, value - 2, 3, 24);
      }
    }

    /// <summary>
    /// WentToSd, IsTourney and IsPotLimit are single bits 27, 28 and 29. IsTourney also decides how
    /// BbAmountInDollarsOrChips reads BBAmount.
    /// </summary>
    public bool WentToSd
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return BitHelper.GetBoolFromBits(BitData, 27);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        BitData = BitHelper.SetBool(BitData, 27, value);
      }
    }

    public bool IsTourney
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return BitHelper.GetBoolFromBits(BitData, 28);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        BitData = BitHelper.SetBool(BitData, 28, value);
      }
    }

    public bool IsPotLimit
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return BitHelper.GetBoolFromBits(BitData, 29);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        BitData = BitHelper.SetBool(BitData, 29, value);
      }
    }

    /// <summary>
    /// Three bits at offset 30 hold enum values 0 through 7. FromHand sets this only for cash
    /// hands, so tournament records keep 0.
    /// </summary>
    public Currencies Currency
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return (Currencies)BitHelper.GetBits(BitData, 3, 30);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        BitData = BitHelper.SetBits(BitData, (int)value, 3, 30);
      }
    }

    /// <summary>
    /// Bit 35. FromHand never assigns it, so records built there keep it false.
    /// </summary>
    public bool IsOmaha
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return BitHelper.GetBoolFromBits(BitData, 35);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        BitData = BitHelper.SetBool(BitData, 35, value);
      }
    }

    /// <summary>
    /// ConverterRoomId and Room share the same 7 bits at offset 36, so assigning either one
    /// overwrites the other.
    /// </summary>
    public int ConverterRoomId
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return (int)BitHelper.GetBits(BitData, 7, 36);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        BitData = BitHelper.SetBits(BitData, value, 7, 36);
      }
    }

    public Rooms Room
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        long roomId = BitHelper.GetBits(BitData, 7, 36);
        // A zero in the 7-bit field makes the getter fall back to the 4-bit field at offset 17
        // that the layout table lists as the old format. The setter writes only the 7-bit field.
        if (roomId == 0)
          return (Rooms)BitHelper.GetBits(BitData, 4, 17);
        else
          return (Rooms)roomId;
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        BitData = BitHelper.SetBits(BitData, (int)value, 7, 36);
      }
    }

    public double BbAmountInDollarsOrChips
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        // Cash amounts are kept in cents, so a stored 50 becomes 0.5. Tournament amounts are
        // already chips and are returned as they are.
        if (!IsTourney)
          return BBAmount / 100.0;
        return BBAmount;
      }
    }

    public double AmountWonInBb
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        // Both operands share one scale, so the ratio is in big blinds for either game type: 250
        // won at a BBAmount of 50 gives 5.0. A zero BBAmount yields infinity or NaN from the
        // floating-point division, not an exception.
        return (AmountWon / (double)BBAmount);
      }
    }

    public PreflopActionRows PreflopActionRow
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        // The four action rows fill the low 23 bits of FilterData back to back: preflop takes 5
        // bits at 0, then flop, turn and river take 6 bits each at 5, 11 and 17.
        return (PreflopActionRows)BitHelper.GetBits(FilterData, 5, 0);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        FilterData = BitHelper.SetBits(FilterData, (int)value, 5, 0);
      }
    }

    public PostflopActionRows FlopActionRow
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return (PostflopActionRows)BitHelper.GetBits(FilterData, 6, 5);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        FilterData = BitHelper.SetBits(FilterData, (int)value, 6, 5);
      }
    }

    public PostflopActionRows TurnActionRow
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return (PostflopActionRows)BitHelper.GetBits(FilterData, 6, 11);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        FilterData = BitHelper.SetBits(FilterData, (int)value, 6, 11);
      }
    }

    public PostflopActionRows RiverActionRow
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return (PostflopActionRows)BitHelper.GetBits(FilterData, 6, 17);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        FilterData = BitHelper.SetBits(FilterData, (int)value, 6, 17);
      }
    }

    public int HoleCardsCellNmb
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        // Sixteen bits at offset 23 hold 0 to 65535. FromHand stores 0 when the player has no
        // pocket cards.
        return (int)BitHelper.GetBits(FilterData, 16, 23);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        FilterData = BitHelper.SetBits(FilterData, value, 16, 23);
      }
    }

    public Streets LastStreet
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        // A stored 0 means the default street and any other stored n means street value n + 2. The
        // 2-bit field thus covers the default plus values 3, 4 and 5.
        long num = BitHelper.GetBits(FilterData, 2, 39);
        return (Streets)(num == 0 ? 0 : num + 2);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        if (value == default(Streets))
        {
          FilterData = BitHelper.SetBits(FilterData, 0, 2, 39);
          return;
        }

        // For example, street value 4 is stored as 2.
        FilterData = BitHelper.SetBits(FilterData, (int)value - 2, 2, 39);
      }
    }
    
    /// <summary>
    ///   If null that means nobody went allin
    /// </summary>
    public Streets? AllInStreet
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        // Bit 41 marks that an all-in happened, which lets a stored street of 0 be told apart from
        // null.
        if (!BitHelper.GetBoolFromBits(FilterData, 41))
          return null;
        long num = BitHelper.GetBits(FilterData, 2, 42);
        return (Streets)(num == 0 ? 0 : num + 2);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        if (value == null)
        {
          // Clearing 3 bits from offset 41 resets both the flag and the 2-bit street in one call.
          FilterData = BitHelper.SetBits(FilterData, 0, 3, 41);
        } else
        {
          FilterData = BitHelper.SetBool(FilterData, 41, true);
          // Math.Max keeps values below 2 from going negative; they are stored as 0 and read back
          // as street 0.
          FilterData = BitHelper.SetBits(FilterData, Math.Max(0, (int)value.Value - 2), 2, 42);
        }
      }
    }

    public bool IsInPositionFlop
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return BitHelper.GetBoolFromBits(FilterData, 44);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        FilterData = BitHelper.SetBool(FilterData, 44, value);
      }
    }

    public bool IsOutOfPositionFlop
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return BitHelper.GetBoolFromBits(FilterData, 45);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        FilterData = BitHelper.SetBool(FilterData, 45, value);
      }
    }

    public bool WonHand
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return BitHelper.GetBoolFromBits(FilterData, 46);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        FilterData = BitHelper.SetBool(FilterData, 46, value);
      }
    }

    public PreflopActionFacing PreflopActionFacing
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return (PreflopActionFacing)BitHelper.GetBits(FilterData, 4, 47);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        FilterData = BitHelper.SetBits(FilterData, (int)value, 4, 47);
      }
    }

    public PlayersCountOnFlop PlayersCountOnFlop
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return (PlayersCountOnFlop)BitHelper.GetBits(FilterData, 2, 51);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        FilterData = BitHelper.SetBits(FilterData, (int)value, 2, 51);
      }
    }
    
    public bool SomeonePostedBlindsOutOfQueue
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        return BitHelper.GetBoolFromBits(FilterData, 53);
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        FilterData = BitHelper.SetBool(FilterData, 53, value);
      }
    }

    /// <summary>
    /// Null: means that there was no raises preflop
    /// </summary>
    public Positions? PositionOfFirstRaiser
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get
      {
        // The stored number is the flag's bit index plus one, so that 0 can mean null; 4 bits
        // allow indexes up to 14.
        int bitPosE1 = (int)BitHelper.GetBits(FilterData, 4, 54);
        return bitPosE1 == 0 ? (Positions?)null : (Positions)(1 << (bitPosE1 - 1));
      }
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      set
      {
        if (value == null)
        {
          FilterData = BitHelper.SetBits(FilterData, 0, 4, 54);
        } else
        {
          // A Positions value of 4 has log2 equal to 2 and is stored as 3; the getter then
          // computes 1 << (3 - 1) = 4.
          FilterData = BitHelper.SetBits(FilterData, (int)Math.Log((int)value.Value, 2) + 1, 4, 54);
        }
      }
    }

    /// <summary>
    /// Copies one player's view of a hand into a new record. Money is scaled to the integer format
    /// described on the fields, and packed flags and action rows go through the properties above.
    /// The repository is queried once per non-regular player for the fish statistics.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ReportHandData FromHand(Hand hand, PlayerInHand player, int handId, PlayersBaseStatsRepository baseStatsRepository)
    {
      ReportHandData data = new ReportHandData();
      data.Date = hand.DatePlayed;
      data.HandId = handId;
      // Cash amounts are multiplied by 100 and rounded to whole cents, e.g. 0.25 becomes 25.
      // Tournament chip amounts are truncated by the int cast instead.
      data.AmountWon = hand.IsTourney ? (int)player.AmountWonInHand : (int)(player.AmountWonInHand * 100).Rounded(0);
      data.AllInEvDiff = hand.IsTourney ? (int)player.AllInEvDiff : (int)(player.AllInEvDiff * 100).Rounded(0);
      data.WentToSd = player.WentToSd;
      // Only the table name's hash is kept, so the name itself cannot be recovered from the
      // record.
      data.TableNameMask = hand.TableName.GetHashCode();

      data.BBAmount = hand.IsTourney ? (int)hand.BBAmount : (int)(hand.BBAmount * 100).Rounded(0);

      data.TableSize = (byte)hand.TableSize;
      data.Room = hand.Room;
      data.Position = player.Position;
      data.InitialStackSize = hand.IsTourney ? (int)player.InitialStacksize : (int)(player.InitialStacksize * 100).Rounded(0);
      data.IsZoom = hand.IsZoom;
      data.IsCap = hand.IsCap;
      data.IsLimit = hand.IsLimit;
      data.InitialPlayersCount = (byte)hand.Players.Count;

      data.PreflopActionRow = player.PreflopActionRow;
      // The struct starts with all bits zero, so cash hands rely on IsTourney's default of false.
      // The tournament branch records the tournament id in place of a currency.
      if (!hand.IsTourney)
      {
        data.Currency = hand.Currency;
      }
      else
      {
        data.IsTourney = true;
        data.TournamentId = hand.TournamentInfo.TournamentId;
      }

      Positions fishPositions = 0;
      double maxVpip = 0.0;
      // Every player not marked as a regular adds their seat to the mask. Only players whose stats
      // the repository returns can raise maxVpip, so with no stats it stays 0.
      foreach (PlayerInHand playerInHand in hand.Players.Where(x => !x.IsReg))
      {
        fishPositions |= playerInHand.Position;
        var playerStats = baseStatsRepository.Get(playerInHand.Nickname, hand.Room);

        if (playerStats != null && playerStats.Vpip > maxVpip)
        {
          maxVpip = playerStats.Vpip;
        }
      }
      data.FishPositions = fishPositions;
      // The byte cast drops the fractional part, e.g. 37.8 becomes 37.
      data.MaxFishVpip = (byte)maxVpip;

      data.FlopActionRow = player.FlopActionRow;
      data.TurnActionRow = player.TurnActionRow;
      data.RiverActionRow = player.RiverActionRow;

      data.PreflopActionFacing = player.PreflopActionFacing;
      // Null pocket cards fall back to cell 0, and on the next lines a null list of flop players
      // counts as 0 players.
      data.HoleCardsCellNmb = player.PocketCards?.GetPreflopCellNmb() ?? 0;
      data.LastStreet = player.LastActionStreet;
      data.AllInStreet = player.AlmostAllinStreet;
      data.IsInPositionFlop = player.IsInPositionFlop;
      data.IsOutOfPositionFlop = player.IsOutOfPositionFlop;
      data.WonHand = player.IsWinner;
      data.PlayersCountOnFlop = PlayersCountOnFlopHelper.ToPlayersCountOnFlop(hand.GetPlayersOnStreet(Streets.Flop)?.Count ?? 0);
      data.SomeonePostedBlindsOutOfQueue = hand.SomebodyPostedBbOutOfQueue;
      data.PositionOfFirstRaiser = hand.PositionOfFirstRaiser;
      return data;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public int CompareTo(ReportHandData other)
    {
      // Records are ordered by Date, then by HandId.
      int res = Date.CompareTo(other.Date);
      // HandId only breaks ties between equal dates; two records with the same Date and HandId
      // compare as equal.
      if (res == 0)
        return HandId.CompareTo(other.HandId);
      return res;
    }

    /// <summary>
    /// Dollar and Chip amounts pass through unchanged, EUR and GBP are divided by their configured
    /// ratio to USD, and any other unit throws ArgumentOutOfRangeException.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static double DollarToUnits(int amount, AmountUnits units)
    {
      if (units == AmountUnits.Dollar || units == AmountUnits.Chip)
      {
        return amount;
      }

      if ((units == AmountUnits.EUR))
      {
        // For example, an amount of 100 with a ratio of 1.25 yields 80.
        return amount / Config.ConfigCurrencies.I.EuroToUsdRatio;
      }

      if (units == AmountUnits.GBP)
      {
        return amount / Config.ConfigCurrencies.I.PountToUsdRatio;
      }

      throw new ArgumentOutOfRangeException(nameof(units));
    }
  }
}
