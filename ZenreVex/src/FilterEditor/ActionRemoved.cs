using Microsoft.Practices.Prism.Events;

namespace ZenreVex.FilterEditor
{
    /// <summary>
    /// Prism event that passes the action view model which has just been removed from a row.
    /// </summary>
    public class ActionRemoved : CompositePresentationEvent<ActionInFilterViewModel> { }
}
