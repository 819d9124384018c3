// SKELETON
namespace ZenreVex.DataView
{
    public enum AmountUnits { }
}
