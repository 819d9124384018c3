using System;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// A colour marker of the old model, stored as XML.
  /// </summary>
  public class ColorMarker
  {
    public Guid Id;
    public string Color;
    public bool IsReg;
    public string Description;
  }
}
