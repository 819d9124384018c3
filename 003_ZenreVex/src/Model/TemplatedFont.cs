// SKELETON
namespace ZenreVex.Model
{
    public class TemplatedFont : global::ZenreVex.Common.MultiEntity { }
}
