// SKELETON
namespace ZenreVex.Model
{
    public class HudProfile : global::ZenreVex.Common.MultiEntity { }
}
