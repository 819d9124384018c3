using System.Collections.Generic;
using ProtoBuf;

namespace ClientServerCommon
{
	/// <summary>
	/// The update server's answer to a version request: the newest version, e.g. "3.1.17.0",
	/// whether the client must update to it, and the links the program shows.
	/// </summary>
	[ProtoContract]
	public class VersionInfo
	{
		[ProtoMember(1)]
		public string CurrentVersion { get; set; }

		[ProtoMember(2)]
		public bool IsRequired { get; set; }

		/// <summary>
		/// Web links by name (site, help, purchase page).
		/// </summary>
		[ProtoMember(3)]
		public Dictionary<string, string> Links { get; set; }
	}
}
