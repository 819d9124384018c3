// SKELETON
namespace ZenreVex.Common
{
    public enum BorderTypes { }
}
