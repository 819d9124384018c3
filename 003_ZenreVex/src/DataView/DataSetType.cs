// SKELETON
namespace ZenreVex.DataView
{
    public enum DataSetType { }
}
