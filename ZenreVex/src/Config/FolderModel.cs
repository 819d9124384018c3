/*
 * A protobuf-serializable holder for one folder path.
 */
namespace ZenreVex.Config
{
	using global::Common;
	using ProtoBuf;

	[ProtoContract]
	[ViewModel(typeof(FolderViewModel))]
	public class FolderModel
	{
		[ProtoMember(1)]
		public string Path;

		public FolderModel()
		{
		}
	}
}
