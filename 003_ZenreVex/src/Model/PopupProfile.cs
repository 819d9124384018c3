// SKELETON
namespace ZenreVex.Model
{
    public class PopupProfile : global::ZenreVex.Common.MultiEntity { }
}
