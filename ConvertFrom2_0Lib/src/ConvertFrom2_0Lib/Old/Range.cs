using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// A range of the old model; a right edge of -1 or double.MaxValue has no upper limit.
  /// </summary>
  [ProtoContract]
  public class Range
  {
    [ProtoMember(1)]
    public double Left;
    [ProtoMember(2)]
    public double Right;

    public Range()
    {
    }

    public Range(double left, double right)
    {
      Left = left;
      Right = right;
    }
  }
}
