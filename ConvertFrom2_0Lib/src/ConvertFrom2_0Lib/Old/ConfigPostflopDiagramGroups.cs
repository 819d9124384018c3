namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// The postflop diagram settings of the old model, stored as XML in Config\postflopGroups.cg;
  /// the groups themselves are the filter groups.
  /// </summary>
  public class ConfigPostflopDiagramGroups : IOldConvert<ZenreVex.Config.ConfigPostflopDiagram>
  {
    public bool IsVertical;
    public bool ShowPercents;
    public bool ShowHandsCount;
    public bool ShowWeakHandsPercent = true;
    public bool IndicatorsHasEqualSizes;
    public bool DivideValuesByWtsd;

    public ZenreVex.Config.ConfigPostflopDiagram Convert()
    {
      return new ZenreVex.Config.ConfigPostflopDiagram
      {
        IsVertical = IsVertical,
        ShowPercents = ShowPercents,
        ShowHandsCount = ShowHandsCount,
        ShowWeakHandsPercent = ShowWeakHandsPercent,
        IndicatorsHasEqualSizes = IndicatorsHasEqualSizes,
        DivideValuesByWtsd = DivideValuesByWtsd
      };
    }
  }
}
