// SKELETON
namespace ZenreVex.Model
{
    public interface IHasEditableMode { }
}
