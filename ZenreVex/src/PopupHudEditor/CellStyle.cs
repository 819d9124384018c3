/*
 * Serializable per-cell appearance settings: templatable font and background, plus vertical and
 * horizontal alignment, stored with protobuf field numbers.
 */
using System.Windows;
using ProtoBuf;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
	[ProtoContract]
	public class CellStyle
	{
		[ProtoMember(1)]
		public Templatable<FontOptions> FontOptions;

		[ProtoMember(2)]
		public VerticalAlignment VerticalAlignment;

		[ProtoMember(3)]
		public HorizontalAlignment HorizontalAlignment;

		[ProtoMember(4)]
		public Templatable<CellBackground> Background;
	}
}
