/*
 * Applies an optional set of adjustments to a Filter in place. ApplyToFilter works in a fixed
 * order: it sets player and villain positions on the hand options and preflop actions, then tags
 * the filter name with the positions. It then runs the custom callback, appends bet sizing and
 * parameter text to the name, and finally applies a Name override that replaces every earlier name
 * change.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

using Common;

using ZenreVex.Common;
using Range = ZenreVex.Common.Range;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Packages
{
	public class StatChanges
	{
		public Positions? PlayerPositions;
		public Positions? VillainPositions;
		public Range PlayerStackRange;
		public Range VillainStackRange;

		public Range PlayerEffectiveStackRange;
		public Range VillainEffectiveStackRange;
		public Action<Filter> ActionOnFilter;
		public double? BetSizingLeft;
		public double? BetSizingRight;
		public string Parameter;
		public string Name;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ApplyToFilter(Filter filter)
		{
			if (PlayerPositions.HasValue)
			{
				filter.HandOptions.AddOrSet(HandOptionParameters.PlayersPosition, (double)PlayerPositions.Value);
				// The player's position is stored as a hand option, and the player's preflop
				// actions are widened to all ten listed positions.
				filter.GetAllPlayerActions(Streets.Preflop).ForEach(x => x.Positions =
				                                                         Positions.UTG | Positions.UTG1 |
				                                                         Positions.UTG2 |
				                                                         Positions.MP | Positions.MP1 |
				                                                         Positions.MP2 | Positions.CO |
				                                                         Positions.BTN | Positions.SB | Positions.BB);
			}

			if (VillainPositions.HasValue)
			{
				filter.GetAllActions(Streets.Preflop).Where(a => a.IsVillainsAction)
					.ForEach(a => a.Positions = VillainPositions.Value);

				filter.GetFirstActions(a => a.IsVillainsAction, Streets.Preflop)
						.ForEach(a => a.Positions = VillainPositions.Value);
			}

			// At most one of these three naming helpers runs; with neither position set, the name
			// keeps its current position text.
			if (PlayerPositions.HasValue && !VillainPositions.HasValue)
			{
				filter.Name = PackageNameHelper.SetPositions(PlayerPositions.Value, filter.Name);
			}
			else if (PlayerPositions.HasValue && VillainPositions.HasValue)
			{
				filter.Name = PackageNameHelper.SetPositionsVsPositions(PlayerPositions.Value, VillainPositions.Value, filter.Name);

			}
			else if (!PlayerPositions.HasValue && VillainPositions.HasValue)
			{
				filter.Name = PackageNameHelper.SetVsPositions(VillainPositions.Value, filter.Name);
			}



			// The callback runs after position naming and before the bet sizing and parameter text
			// are appended, so it sees the position-tagged name.
			ActionOnFilter?.Invoke(filter);

			// A missing bound defaults to 0 on the left and +infinity on the right, so setting
			// only BetSizingRight = 3 names the range 0 to 3.
			if (BetSizingLeft.HasValue || BetSizingRight.HasValue)
				filter.Name = PackageNameHelper.SetBetSizingInBB(BetSizingLeft ?? 0, BetSizingRight ?? double.PositiveInfinity, filter.Name);

			if (Parameter != null)
			{
				filter.Name = PackageNameHelper.AddParameter(filter.Name, Parameter);
			}

			// The filter settings changed above stay in place.
			if (Name != null)
			{
				filter.Name = Name;
			}
		}
	}
}
