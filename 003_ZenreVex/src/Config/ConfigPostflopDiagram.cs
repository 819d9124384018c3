// SKELETON
namespace ZenreVex.Config
{
    public class ConfigPostflopDiagram
    {
        public bool IsVertical;
        public bool ShowPercents;
        public bool ShowHandsCount;
        public bool ShowWeakHandsPercent;
        public bool IndicatorsHasEqualSizes;
        public bool DivideValuesByWtsd;
    }
}
