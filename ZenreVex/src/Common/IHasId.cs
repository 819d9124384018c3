namespace ZenreVex.Common
{
    public interface IHasId
    {
        /// <summary>
        /// Only a getter is required; implementing classes may still add a setter.
        /// </summary>
        int Id { get; }
    }
}
