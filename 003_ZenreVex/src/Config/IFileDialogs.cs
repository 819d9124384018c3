// SKELETON
namespace ZenreVex.Config
{
    public interface IFileDialogs { }
}
