namespace ZenreVex.Common
{
    /// <summary>
    /// A data context that accepts dropped data of type T: OnDragOver says whether the data may be
    /// dropped here, Receive takes it.
    /// </summary>
    public interface IDropReceiver<T>
    {
        bool OnDragOver(T data);

        void Receive(T data);
    }
}
