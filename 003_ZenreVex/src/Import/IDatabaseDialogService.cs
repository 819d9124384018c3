// SKELETON
namespace ZenreVex.Import
{
    public interface IDatabaseDialogService { }
}
