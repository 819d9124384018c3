// SKELETON
namespace ZenreVex.Import
{
    public interface IWorkerObserver { }
}
