namespace ClientServerCommon
{
	/// <summary>
	/// The four numbers of a dotted version string.
	/// </summary>
	public class CalsaLiaVersionInfo
	{
		public int FirstVersionNumber { get; set; }

		public int SecondVersionNumber { get; set; }

		public int ThirdVersionNumber { get; set; }

		public int FourthVersionNumber { get; set; }

		/// <summary>
		/// Reads "first.second.third.fourth"; numbers left out count as 0, so "3.1.17" is 3.1.17.0.
		/// </summary>
		public static CalsaLiaVersionInfo Parse(string version)
		{
			var parts = version.Split('.');
			var numbers = new int[4];
			for (var i = 0; i < parts.Length && i < numbers.Length; i++)
				numbers[i] = int.Parse(parts[i]);

			return new CalsaLiaVersionInfo
			{
				FirstVersionNumber = numbers[0],
				SecondVersionNumber = numbers[1],
				ThirdVersionNumber = numbers[2],
				FourthVersionNumber = numbers[3]
			};
		}
	}
}
