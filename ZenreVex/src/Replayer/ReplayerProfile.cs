using System.Collections.Generic;
using System.Windows;

using ZenreVex.Replayer.Chips;

namespace ZenreVex.Replayer
{
	/// <summary>
	/// A replayer skin: the folder of its table image and where the board, pot, seats and chips
	/// go, as fractions of the replayer's width and height.
	/// </summary>
	public class ReplayerProfile
	{
		/// <summary>
		/// Folder of the skin under Replayers; the skin is known by it (ConfigReplayer.ReplayersForRooms).
		/// </summary>
		public string RootDir { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// The table image of the skin; null draws the table without an image.
		/// </summary>
		public string TableImagePath { get; set; }

		/// <summary>
		/// Width of the table to its height.
		/// </summary>
		public double AspectRatio { get; set; } = 1.6;

		public List<ReplayerChip> Chips { get; set; }
		public int MaxChipHeapsInPot { get; set; } = 6;
		public int MaxChipHeapsInBet { get; set; } = 3;
		public int MaxChipsInHeap { get; set; } = 8;
		public double ChipWidth { get; set; } = 0.022;
		public double ColorMarkerWidth { get; set; } = 0.006;

		public double BoardCardWidth { get; set; } = 0.06;
		public Point BoardTopLeftCorner { get; set; } = new Point(0.33, 0.38);
		public Point PotTopLeftCorner { get; set; } = new Point(0.44, 0.3);
		public Point PotChipsStartPoint { get; set; } = new Point(0.47, 0.56);

		/// <summary>
		/// Size of a seat (nickname, stack and cards).
		/// </summary>
		public Size SeatSize { get; set; } = new Size(0.14, 0.16);

		public ReplayerProfile()
		{
			Chips = new List<ReplayerChip>
			{
				new ReplayerChip { Value = 0.01, Color = "#FFB0BEC5" },
				new ReplayerChip { Value = 0.05, Color = "#FFE53935" },
				new ReplayerChip { Value = 0.25, Color = "#FF43A047" },
				new ReplayerChip { Value = 1, Color = "#FFF5F5F5" },
				new ReplayerChip { Value = 5, Color = "#FFD32F2F" },
				new ReplayerChip { Value = 25, Color = "#FF2E7D32" },
				new ReplayerChip { Value = 100, Color = "#FF212121" },
				new ReplayerChip { Value = 500, Color = "#FF7B1FA2" },
				new ReplayerChip { Value = 1000, Color = "#FFFBC02D" },
				new ReplayerChip { Value = 5000, Color = "#FFEF6C00" },
				new ReplayerChip { Value = 25000, Color = "#FF1565C0" },
				new ReplayerChip { Value = 100000, Color = "#FF6D4C41" }
			};
		}
	}
}
