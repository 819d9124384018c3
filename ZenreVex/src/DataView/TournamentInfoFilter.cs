/*
 * Holds protobuf-serializable criteria on TournamentInfo. Hits checks one tournament against each
 * range, flag and room, and returns false at the first mismatch. HitsAllHands tells whether every
 * criterion still matches its unrestricted default, and Equals compares the criteria field by
 * field.
 */
using System;
using ZenreVex.Common;
using ZenreVex.Poker;
using ProtoBuf;
using Range = ZenreVex.Common.Range;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
  [ProtoContract]
  public class TournamentInfoFilter : IEquatable<TournamentInfoFilter>
  {
    [ProtoMember(1)] public Range BuyIn = Range.ZeroToInf;
    [ProtoMember(2)] public Range InitialStacksizeInBb = Range.ZeroToInf;
    [ProtoMember(3)] public bool HasBounty;
    [ProtoMember(4)] public Rooms? Room;
    [ProtoMember(5)] public Range TableSize = new Range(2, 10);
    [ProtoMember(6)] public Range TotalPlayers = Range.ZeroToInf;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool HitsAllHands()
    {
      return BuyIn.Overlaps(Range.ZeroToInf) && InitialStacksizeInBb.Overlaps(Range.ZeroToInf) && (!HasBounty && !Room.HasValue && (TableSize.Overlaps(new Range(2.0, 10.0)))) && TotalPlayers.Overlaps(Range.ZeroToInf);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Hits(TournamentInfo info)
    {
      // An unknown buy-in passes only when the BuyIn range overlaps Range.ZeroToInf; a known
      // buy-in must lie inside the range.
      bool buyInHits = info.BuyIn.HasValue ? BuyIn.Contains(info.BuyIn.Value) : BuyIn.Overlaps(Range.ZeroToInf);
      // HasBounty only narrows the filter: when it is false, tournaments with and without a bounty
      // both pass.
      if (!buyInHits || !InitialStacksizeInBb.Contains(info.InitialStacksizeInBb) || HasBounty && !info.HasBounty)
        return false;
      
      // A null Room accepts tournaments from any room.
      if (Room.HasValue && info.Room != Room.Value)
        return false;

      return TableSize.Contains(info.TableSize) && TotalPlayers.Contains(info.TotalPlayers);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Equals(TournamentInfoFilter other)
    {
      if (!BuyIn.Equals(other.BuyIn) || !InitialStacksizeInBb.Equals(other.InitialStacksizeInBb) || HasBounty != other.HasBounty)
        return false;

      // Room matches when both values are null or both hold the same room.
      return Room.GetValueOrDefault() == other.Room.GetValueOrDefault() & Room.HasValue == other.Room.HasValue && TableSize.Equals(other.TableSize) && TotalPlayers.Equals(other.TotalPlayers);
    }
  }
}
