using Microsoft.Practices.Prism.Events;

namespace ZenreVex.FilterEditor
{
    /// <summary>
    /// Prism event that passes the action view model which has just been selected.
    /// </summary>
    public class ActionInFilterSelected : CompositePresentationEvent<ActionInFilterViewModel> { }
}
