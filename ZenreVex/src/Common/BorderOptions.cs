/*
 * Holds a border's edge width, brush name and kind for protobuf serialization, turns the kind into
 * a WPF Thickness scaled by EdgeValue, and reports whether all three still hold their default
 * settings.
 */
using System;
using System.IO;
using Common;
using System.Windows;
using System.Windows.Media;
using ProtoBuf;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
	[Serializable]
	[ProtoContract]
	public class BorderOptions : IHasIsDefault
	{
		/// <summary>
		/// IsRequired makes protobuf-net write this field even when it is 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true)]
		public double EdgeValue;

		[ProtoMember(2)]
		public string Brush;

		[ProtoMember(3)]
		public BorderTypes BorderType;

		public Thickness BorderThickness
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Inner and NoBoder give a zero Thickness, and each side-only case flags one
				// argument position; a kind not listed here reaches the NotImplementedException
				// below.
				switch (BorderType)
				{
					case BorderTypes.All:
					case BorderTypes.Outer:
						return ThicknessHelper.Create(true, true, true, true).Multiply(EdgeValue);
					case BorderTypes.Inner:
					case BorderTypes.NoBoder:
						Thickness thickness = new Thickness();
						return thickness;
					case BorderTypes.BottomOnly:
						return ThicknessHelper.Create(false, false, false, true).Multiply(EdgeValue);
					case BorderTypes.LeftOnly:
						return ThicknessHelper.Create(true, false, false, false).Multiply(EdgeValue);
					case BorderTypes.RightOnly:
						return ThicknessHelper.Create(false, false, true, false).Multiply(EdgeValue);
					case BorderTypes.TopOnly:
						return ThicknessHelper.Create(false, true, false, false).Multiply(EdgeValue);
				}

				throw new NotImplementedException();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsDefault()
		{
			// Default means an edge within 0.00001 of zero, no brush text and the Outer kind.
			return EdgeValue.IsAlmostZero(0.00001) && string.IsNullOrWhiteSpace(Brush) && BorderType == BorderTypes.Outer;
		}
	}
}
