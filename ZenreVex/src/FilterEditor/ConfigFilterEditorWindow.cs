using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.FilterEditor
{
	/// <summary>
	/// Filter editor window settings. Stored as one file through protobuf.
	/// </summary>
	[ProtoContract]
	[Serializable]
	public class ConfigFilterEditorWindow : global::Common.SingleFileObject<ConfigFilterEditorWindow>
	{
		private static ConfigFilterEditorWindow config;

		public static ConfigFilterEditorWindow I
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return config ?? (config = new ConfigFilterEditorWindow().Load());
			}
		}

		/// <summary>
		/// Width of the action details panel, as the user last dragged it.
		/// </summary>
		[ProtoMember(1)]
		public double ActionDetailsPanelWidth;
	}
}
