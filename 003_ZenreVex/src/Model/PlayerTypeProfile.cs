// SKELETON
namespace ZenreVex.Model
{
    public class PlayerTypeProfile : global::ZenreVex.Common.MultiEntity { }
}
