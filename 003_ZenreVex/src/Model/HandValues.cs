// SKELETON
namespace ZenreVex.Model
{
    public enum HandValues { }
}
