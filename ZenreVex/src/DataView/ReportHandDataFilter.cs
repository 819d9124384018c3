/*
 * Describes a protobuf-serializable set of conditions on ReportHandData and decides whether a hand
 * passes them. Hits tests a hand against each set criterion and returns false at the first
 * mismatch. HitsAllHands compares the criteria with those of a freshly built instance to tell
 * whether the filter leaves hands unrestricted. Equals compares the criteria field by field. A
 * criterion counts as unset when it is null, Positions.NoPos, a false flag or a range that
 * overlaps the default range.
 */
using System;
using System.Linq;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;
using ProtoBuf;
using Range = ZenreVex.Common.Range;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
  [ProtoContract]
  public class ReportHandDataFilter : IEquatable<ReportHandDataFilter>
  {
    [ProtoMember(1)] public Rooms? Room;
    [ProtoMember(2)] public Range FishCount = new Range(0, 10);
    [ProtoMember(3)] public Range BbAmount = Range.ZeroToInf;
    [ProtoMember(4)] public bool IsZoom;
    [ProtoMember(5)] public bool IsCap;
    [ProtoMember(6)] public bool IsLimit;
    [ProtoMember(7)] public bool IsPotLimit;
    [ProtoMember(8)] public Range PlayersInHand = new Range(2, 10);
    [ProtoMember(9)] public Range TableSize = new Range(2, 10);
    [ProtoMember(10)] public Range InitialStacksize = Range.ZeroToInf;
    [ProtoMember(11)] public bool? WentToShowdown;
    [ProtoMember(12)] public int? DistanceToFish;
    [ProtoMember(13)] public Range MaxFishVpip = Range.ZeroTo100;
    [ProtoMember(14)] public bool IsNoLimit;
    [ProtoMember(15)] public bool IsHoldem;
    [ProtoMember(16)] public bool IsOmaha;
    [ProtoMember(17)] public Range CurrentSessionLengthMinutes = Range.ZeroToInf;
    [ProtoMember(18)] public bool[] PreflopRange;
    [ProtoMember(19)] public bool WonHand;
    [ProtoMember(20)] public bool SomeonePostedBlindsOutOfQueue;
    [ProtoMember(21)] public ReportHandDataActionFilter ActionFilter = new ReportHandDataActionFilter();
    [ProtoMember(22)] public Positions PlayerPositions;
    [ProtoMember(23)] public Positions PositionsOfFirstRaiser;
    [ProtoMember(24)] public bool IsInPositionFlop = false;
    [ProtoMember(25)] public bool IsOutOfPositionFlop = false;
    /// <summary>
    /// Because this static instance is mutable, any change to its fields is seen by every caller
    /// that reads it.
    /// </summary>
    public static ReportHandDataFilter Default = new ReportHandDataFilter();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Hits(ReportHandData data)
    {
      // The stake range is tested against BbAmountInDollarsOrChips, while the stack-depth test
      // below divides by BBAmount instead.
      if (!BbAmount.Contains(data.BbAmountInDollarsOrChips))
        return false;

      // Each game flag only narrows the filter when set; a cleared flag accepts hands whether or
      // not they have that property.
      if (IsZoom && !data.IsZoom || IsCap && !data.IsCap || IsLimit && !data.IsLimit)
        return false;

      // Positions is tested as a flag set: NoPos means no restriction, and otherwise the hand's
      // Position must share at least one flag.
      if (!ActionFilter.Hits(data) || PlayerPositions != Positions.NoPos && !PlayerPositions.Intersect(data.Position))
        return false;

      if (PositionsOfFirstRaiser != Positions.NoPos)
      {
        Positions? positionOfFirstRaiser = data.PositionOfFirstRaiser;
        // A first-raiser restriction rejects any hand that has no recorded first raiser.
        if (!positionOfFirstRaiser.HasValue)
          return false;
        if (!PositionsOfFirstRaiser.Intersect(positionOfFirstRaiser.Value))
          return false;
      }

      if (IsInPositionFlop && !data.IsInPositionFlop || IsOutOfPositionFlop && !data.IsOutOfPositionFlop)
        return false;

      if (Room.HasValue && data.Room != Room.Value)
        return false;

      // Stack depth is measured in big blinds, so 5000 chips with BBAmount 100 gives 50, which
      // must lie in InitialStacksize. PlayersInHand is checked against InitialPlayersCount.
      // IsHoldem only excludes Omaha hands, while IsOmaha requires them.
      if (IsPotLimit && !data.IsPotLimit || IsNoLimit && (data.IsLimit || data.IsPotLimit) || IsHoldem && data.IsOmaha || IsOmaha && !data.IsOmaha || !FishCount.Contains(data.FishCount) || (!PlayersInHand.Contains(data.InitialPlayersCount) || !TableSize.Contains(data.TableSize)) || !InitialStacksize.Contains((double) data.InitialStackSize / (double) data.BBAmount))
        return false;

      // A null WentToShowdown accepts hands either way; otherwise WentToSd must match its value.
      if (WentToShowdown.HasValue && data.WentToSd != WentToShowdown.GetValueOrDefault())
        return false;

      // The VPIP test runs only when MaxFishVpip does not overlap Range.ZeroTo100; the hand then
      // needs FishCount above zero and its MaxFishVpip inside the range.
      if (!MaxFishVpip.Overlaps(Range.ZeroTo100) && (data.FishCount <= 0 || !MaxFishVpip.Contains(data.MaxFishVpip)))
        return false;
      
      // The distance test applies only when DistanceToFish is set; a hand that passes it still
      // needs PreflopRange to be null or its HoleCardsCellNmb entry to be true.
      return !DistanceToFish.HasValue || FishPositionHit(data.Position, data.FishPositions, data.InitialPlayersCount)
            ? PreflopRange == null || PreflopRange[data.HoleCardsCellNmb] : false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool HitsAllHands()
    {
      // A fresh instance supplies the default ranges that each current range is compared against.
      ReportHandDataFilter reportHandDataFilter = new ReportHandDataFilter();

      // A range counts as unrestricted when it overlaps its default, and a PreflopRange with no
      // true cell counts as unset, just like null.
      return MaxFishVpip.Overlaps(reportHandDataFilter.MaxFishVpip) && !WentToShowdown.HasValue && (!IsCap && !IsLimit && (!IsZoom && !IsPotLimit && (!IsNoLimit && !IsHoldem && !IsOmaha)) && CurrentSessionLengthMinutes.Overlaps(reportHandDataFilter.CurrentSessionLengthMinutes)) && (ActionFilter.HitsAllHands() && !IsInPositionFlop && (!IsOutOfPositionFlop && !Room.HasValue) && (PositionsOfFirstRaiser == Positions.NoPos && PlayerPositions == Positions.NoPos) && (FishCount.Overlaps(reportHandDataFilter.FishCount) && BbAmount.Overlaps(reportHandDataFilter.BbAmount) && (PlayersInHand.Overlaps(reportHandDataFilter.PlayersInHand) && TableSize.Overlaps(reportHandDataFilter.TableSize))) && (InitialStacksize.Overlaps(reportHandDataFilter.InitialStacksize) && !DistanceToFish.HasValue && (PreflopRange == null || !PreflopRange.Any(x => x))));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool FishPositionHit(Positions playerPosition, Positions fishPositions, int playersCount)
    {
      // With no fish positions recorded, the distance condition cannot hold.
      if (fishPositions == Positions.NoPos)
        return false;

      // The player's position is shifted by DistanceToFish seats for the given player count, and
      // the check passes when that shifted position shares a flag with fishPositions.
      return (fishPositions & playerPosition.GetPositionShifted(DistanceToFish.Value, playersCount)) > Positions.NoPos;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Equals(ReportHandDataFilter other)
    {
      bool? nullable1 = WentToShowdown;
      bool? wentToShowdown = other.WentToShowdown;
      int? distanceToFish = DistanceToFish;
      int? nullable2 = other.DistanceToFish;
      // Two nullable fields match only when both have the same HasValue and the same value, so
      // null never equals a set value.
      if (IsLimit != other.IsLimit || IsPotLimit != other.IsPotLimit || (!PlayersInHand.Equals(other.PlayersInHand) || !TableSize.Equals(other.TableSize)) || (!InitialStacksize.Equals(other.InitialStacksize) || !(nullable1.GetValueOrDefault() == wentToShowdown.GetValueOrDefault() & nullable1.HasValue == wentToShowdown.HasValue && distanceToFish.GetValueOrDefault() == nullable2.GetValueOrDefault() & distanceToFish.HasValue == nullable2.HasValue && MaxFishVpip.Equals(other.MaxFishVpip)) || (!BbAmount.Equals(other.BbAmount) || IsZoom != other.IsZoom || (IsCap != other.IsCap || IsNoLimit != other.IsNoLimit) || (IsHoldem != other.IsHoldem || IsOmaha != other.IsOmaha || !CurrentSessionLengthMinutes.Equals(other.CurrentSessionLengthMinutes)))))
        return false;

      // The PreflopRange arrays are compared through PreflopRangeHelper.AreRangesEqual rather than
      // by reference.
      return PreflopRangeHelper.AreRangesEqual(PreflopRange, other.PreflopRange) && ActionFilter.Equals(other.ActionFilter) && (Room.GetValueOrDefault() == other.Room.GetValueOrDefault() & Room.HasValue == other.Room.HasValue && IsInPositionFlop == other.IsInPositionFlop && IsOutOfPositionFlop == other.IsOutOfPositionFlop) && (PositionsOfFirstRaiser == other.PositionsOfFirstRaiser && PlayerPositions == other.PlayerPositions && FishCount.Equals(other.FishCount));
    }
  }
}
