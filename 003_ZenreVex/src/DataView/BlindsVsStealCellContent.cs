// SKELETON
namespace ZenreVex.DataView
{
    public class BlindsVsStealCellContent { }
}
