namespace Common
{
    public interface IMouseClickOnItemObserver
    {
        /// <summary>
        /// Gets the clicked item as object, with no button or position details.
        /// </summary>
        void OnMouseClickOnItem(object item);
    }
}
