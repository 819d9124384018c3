/*
 * Holds the options picked in the mass clone dialog and builds the name of each clone from a
 * filter's name. In custom filter mode the name gets an optional prefix, a substring replacement
 * and a suffix. Otherwise the chosen positions, stack range and player count are appended as text,
 * and each is skipped when it places no limit.
 */
using ZenreVex.Common;
using Range = ZenreVex.Common.Range;
using ZenreVex.Model;
using ZenreVex.Poker;
using System;

namespace ZenreVex.PopupHudEditor
{
	public class MassCloneDialogResult
	{
		/// <summary>
		/// A selection equal to this union of all ten positions adds nothing to the name, and
		/// neither does an empty selection.
		/// </summary>
		private const Positions AllPositions = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB;

		public bool CloneByParameters;

		public Positions PlayerPosition;

		public Positions VillainPosition;

		public Range EffStackOnFirstActionRange;

		public bool IsEffStackAmongVpiped;

		public Range PlayersCount;

		public bool IsStacksizeInBB;

		public bool ApplyDisplayConditions;

		public bool CloneByCustomFilter;

		public Filter CustomFilter;

		public string Suffix;

		public string Prefix;

		public string SubstringToReplace;

		public string ReplaceStringValue;

		public bool OverwriteExistingFiltersWithSameName;

		public bool AddPrefix
		{
			get
			{
				return !string.IsNullOrWhiteSpace(Prefix);
			}
		}

		public bool AddSuffix
		{
			get
			{
				return !string.IsNullOrWhiteSpace(Suffix);
			}
		}

		public bool ReplaceString
		{
			get
			{
				// Both parts must be non-blank, so a blank replacement value turns the rule off
				// rather than deleting the substring.
				return !string.IsNullOrWhiteSpace(SubstringToReplace) && !string.IsNullOrWhiteSpace(ReplaceStringValue);
			}
		}

		public string GetNewFilterName(string name)
		{
			// Custom filter mode wins when both modes are set. Example: Prefix "3b ", name "Steal"
			// and Suffix " old" give "3b Steal old".
			if (CloneByCustomFilter)
			{
				if (AddPrefix || AddSuffix || ReplaceString)
				{
					return string.Format("{0}{1}{2}", AddPrefix ? Prefix : null, ReplaceString ? name.Replace(SubstringToReplace, ReplaceStringValue) : name, AddSuffix ? Suffix : null);
				}
				throw new InvalidOperationException("Trying to get NewNameFunc when MassCloneDialogViewModel has validation errors");
			}
			if (!CloneByParameters)
			{
				throw new InvalidOperationException(string.Format("Mass clone dialog result both {0} and {1} are false", "CloneByParameters", "CloneByCustomFilter"));
			}
			string addition = null;
			// If only the villain part is added, the text starts with " vs ", e.g. "Steal vs "
			// followed by the villain positions.
			if (PlayerPosition != 0 && PlayerPosition != AllPositions)
			{
				addition = " " + PlayerPosition.ToStringRepresentation();
			}
			if (VillainPosition != 0 && VillainPosition != AllPositions)
			{
				addition = addition + " vs " + VillainPosition.ToStringRepresentation();
			}
			if (!EffStackOnFirstActionRange.IsZeroToInf)
			{
				addition = addition + ", stack " + EffStackOnFirstActionRange.ToStringRounded() + (IsStacksizeInBB ? "bb" : "M");
			}
			if (!PlayersCount.IsFrom2To10)
			{
				addition = addition + ", players " + PlayersCount.ToStringRounded();
			}
			return name + addition;
		}
	}
}
