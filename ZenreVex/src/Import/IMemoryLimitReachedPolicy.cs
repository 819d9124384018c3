namespace ZenreVex.Import
{
    /// <summary>
    /// Decides when the memory the process uses is too much for what is left, in MB.
    /// </summary>
    public interface IMemoryLimitReachedPolicy
    {
        bool IsOutOfMemoryLimit(float availableMemoryMb, float usedMemoryMb);
    }
}
