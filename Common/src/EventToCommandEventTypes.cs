namespace Common
{
    /// <summary>
    /// Members take the values 0 to 3 in this order; reordering changes those numbers.
    /// </summary>
    public enum EventToCommandEventTypes
    {
        MouseEnter,
        MouseLeftButtonDown,
        MouseLeave,
        LostFocus
    }
}
