namespace ZenreVex.Common
{
    public interface IHasIsDefault
    {
        /// <summary>
        /// Declared as a method, so WPF bindings can't target it directly.
        /// </summary>
        bool IsDefault();
    }
}
