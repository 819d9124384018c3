using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// A popup profile of the old model, stored in a .popup file of Config\Popups.
  /// </summary>
  [ProtoContract]
  public class PopupProfile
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
