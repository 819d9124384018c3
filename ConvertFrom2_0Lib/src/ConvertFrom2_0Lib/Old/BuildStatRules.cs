using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
  [ProtoContract]
  public class BuildStatRules
  {
    /// <summary>
    /// Field number 1 identifies this value in stored protobuf data.
    /// </summary>
    [ProtoMember(1)]
    public bool DoNotBuildSecondDiagram;
  }
}
