namespace ZenreVex.Model
{
    public interface IHasEditableMode
    {
        /// <summary>
        /// Settable so callers can switch the mode as well as read it.
        /// </summary>
        bool IsInEditMode { get; set; }
    }
}
