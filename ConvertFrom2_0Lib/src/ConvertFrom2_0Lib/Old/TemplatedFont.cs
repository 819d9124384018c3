using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// A font template of the old model, stored in a .font file of Config\Fonts. A null Foreground
  /// keeps the colour the text already has.
  /// </summary>
  [ProtoContract]
  public class TemplatedFont
  {
    [ProtoMember(1)]
    public int Id;
    [ProtoMember(2)]
    public string Name;
    [ProtoMember(3)]
    public double FontSize;
    [ProtoMember(4)]
    public string Foreground;
  }
}
