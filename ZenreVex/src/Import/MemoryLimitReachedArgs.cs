namespace ZenreVex.Import
{
    public class MemoryLimitReachedArgs
    {
        /// <summary>
        /// Both sizes are in MB. ToString rounds them to whole MB.
        /// </summary>
        public float AvailableMemoryMb;
        public float UsedMemoryMb;
        /// <summary>
        /// The policy's limits were passed.
        /// </summary>
        public bool OverpassMemoryLimit;

        public override string ToString()
        {
            return $"available = {AvailableMemoryMb:0}MB, used = {UsedMemoryMb:0}MB, overpass = {OverpassMemoryLimit}";
        }
    }
}
