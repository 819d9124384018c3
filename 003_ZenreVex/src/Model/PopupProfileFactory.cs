// SKELETON
namespace ZenreVex.Model
{
    public class PopupProfileFactory { }
}
