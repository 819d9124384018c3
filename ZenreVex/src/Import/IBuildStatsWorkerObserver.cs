using ZenreVex.ParseAndProcess;

namespace ZenreVex.Import
{
    /// <summary>
    /// Also told of the hands whose statistics could not be built.
    /// </summary>
    public interface IBuildStatsWorkerObserver : IEnumerationWorkerObserver<Hand>
    {
        void OnErrorInHand(Hand hand);
    }
}
