namespace Common
{
    public interface IItemFocusedObserver
    {
        /// <summary>
        /// The item arrives untyped as object; implementers cast it to what they expect.
        /// </summary>
        void OnItemFocused(object item);
    }
}
