using System.Collections.Generic;
using System.IO;
using System.Linq;

using ZenreVex.Config;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Replayer
{
	/// <summary>
	/// The replayer skins: the built-in one and one per folder under Replayers that holds a
	/// table.png; the skin of a room is the one last chosen for it.
	/// </summary>
	public class ReplayerProfilesProvider
	{
		public const string DefaultRootDir = "Default";

		public List<ReplayerProfile> Profiles { get; }

		public ReplayerProfilesProvider()
		{
			Profiles = new List<ReplayerProfile> { new ReplayerProfile { RootDir = DefaultRootDir, Name = DefaultRootDir } };

			var folder = Path.Combine(Directories.Root, "Replayers");
			if (!Directory.Exists(folder))
				return;

			foreach (var dir in Directory.GetDirectories(folder).OrderBy(x => x))
			{
				var image = Path.Combine(dir, "table.png");
				if (File.Exists(image))
					Profiles.Add(new ReplayerProfile { RootDir = Path.GetFileName(dir), Name = Path.GetFileName(dir), TableImagePath = image });
			}
		}

		public ReplayerProfile GetProfile(Rooms room)
		{
			ConfigReplayer.I.ReplayersForRooms.TryGetValue(room, out var rootDir);
			return Profiles.FirstOrDefault(x => x.RootDir == rootDir) ?? Profiles[0];
		}
	}
}
