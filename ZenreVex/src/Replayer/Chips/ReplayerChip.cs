namespace ZenreVex.Replayer.Chips
{
	/// <summary>
	/// A chip denomination of a replayer skin: its value and colour (e.g. "#FF2E7D32").
	/// </summary>
	public class ReplayerChip
	{
		public double Value { get; set; }

		public string Color { get; set; }
	}
}
