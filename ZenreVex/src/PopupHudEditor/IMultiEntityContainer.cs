using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Cell content showing an entity (filter, badge, expression stat) by its id.
    /// </summary>
    public interface IMultiEntityContainer
    {
        int EntityId { get; set; }
    }

    /// <summary>
    /// Cell content showing an entity of type T by its id.
    /// </summary>
    public interface IMultiEntityContainer<T> : IMultiEntityContainer where T : MultiEntity
    {
    }
}
