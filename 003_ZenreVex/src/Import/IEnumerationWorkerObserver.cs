// SKELETON
namespace ZenreVex.Import
{
    public interface IEnumerationWorkerObserver<T> { }
}
