using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// A HUD profile of the old model, stored in a .hud file of Config\HudProfiles.
  /// </summary>
  [ProtoContract]
  public class HudProfile
  {
    [ProtoMember(1)]
    public int Id;
    [ProtoMember(2)]
    public string Name;
    [ProtoMember(3)]
    public bool IsBase;
    [ProtoMember(4)]
    public string Description;
  }
}
