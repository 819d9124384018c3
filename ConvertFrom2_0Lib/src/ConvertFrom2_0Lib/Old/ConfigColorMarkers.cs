using System.Collections.Generic;
using System.Linq;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// The colour markers of the old model, stored as XML in Config\colorMarkers.cg.
  /// </summary>
  public class ConfigColorMarkers : IOldConvert<ZenreVex.Config.ConfigColorMarkers>
  {
    public List<ColorMarker> ColorMarkers = new List<ColorMarker>();

    public ZenreVex.Config.ConfigColorMarkers Convert()
    {
      var converter = new ColorMarkersConverter();
      return new ZenreVex.Config.ConfigColorMarkers
      {
        ColorMarkers = ColorMarkers.Select(converter.ConvertColorMarker).ToList()
      };
    }
  }
}
