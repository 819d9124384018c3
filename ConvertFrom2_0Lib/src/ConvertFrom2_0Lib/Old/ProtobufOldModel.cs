using ProtoBuf.Meta;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// The protobuf type model the old 2.0 files are read with; it maps each old class by its own
  /// proto attributes, apart from the current model's.
  /// </summary>
  public static class ProtobufOldModel
  {
    public static readonly RuntimeTypeModel Model = RuntimeTypeModel.Create();
  }
}
