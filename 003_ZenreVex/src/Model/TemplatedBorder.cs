// SKELETON
namespace ZenreVex.Model
{
    public class TemplatedBorder : global::ZenreVex.Common.MultiEntity { }
}
