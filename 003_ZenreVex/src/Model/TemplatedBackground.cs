// SKELETON
namespace ZenreVex.Model
{
    public class TemplatedBackground : global::ZenreVex.Common.MultiEntity { }
}
