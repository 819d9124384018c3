using System.Collections.Generic;
using System.Linq;

using Common;

namespace ZenreVex.Replayer.Chips
{
	/// <summary>
	/// Splits an amount into the chips of a skin and the chips into heaps to draw.
	/// </summary>
	public static class ChipHelper
	{
		/// <summary>
		/// The fewest chips that make up the amount, the biggest first. A rest below the smallest
		/// chip is dropped; an amount smaller than every chip still gets one smallest chip.
		/// </summary>
		public static List<ReplayerChip> GetChips(double amount, List<ReplayerChip> chips)
		{
			var result = new List<ReplayerChip>();
			if (chips == null || chips.Count == 0 || amount <= 0 || amount.IsAlmostZero())
				return result;

			var rest = amount;
			foreach (var chip in chips.OrderByDescending(x => x.Value))
			{
				while (rest >= chip.Value || rest.IsAlmostEqual(chip.Value))
				{
					result.Add(chip);
					rest = (rest - chip.Value).Rounded(2);
				}
			}

			if (result.Count == 0)
				result.Add(chips.OrderBy(x => x.Value).First());
			return result;
		}

		/// <summary>
		/// One heap per denomination, the biggest first; a heap taller than maxChipsInHeap goes on
		/// in a next heap, and heaps past maxHeaps are not drawn.
		/// </summary>
		public static List<List<ReplayerChip>> GetChipHeaps(List<ReplayerChip> chips, int maxHeaps, int maxChipsInHeap)
		{
			var heaps = new List<List<ReplayerChip>>();
			foreach (var denomination in chips.GroupBy(x => x.Value).OrderByDescending(x => x.Key))
			{
				var left = denomination.ToList();
				while (left.Count > 0)
				{
					heaps.Add(left.Take(System.Math.Max(1, maxChipsInHeap)).ToList());
					left = left.Skip(System.Math.Max(1, maxChipsInHeap)).ToList();
				}
			}

			return heaps.Take(maxHeaps).ToList();
		}
	}
}
