namespace Common
{
    /// <summary>
    /// A type that makes copies of itself typed as itself.
    /// </summary>
    public interface ICloneable<T>
    {
        T Clone();
    }
}
