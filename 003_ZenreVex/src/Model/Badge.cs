// SKELETON
namespace ZenreVex.Model
{
    public class Badge : global::ZenreVex.Common.MultiEntity { }
}
