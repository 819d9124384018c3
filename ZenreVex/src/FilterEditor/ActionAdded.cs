using Microsoft.Practices.Prism.Events;

namespace ZenreVex.FilterEditor
{
    /// <summary>
    /// Prism event that passes the action view model which has just been added to a row.
    /// </summary>
    public class ActionAdded : CompositePresentationEvent<ActionInFilterViewModel> { }
}
