using Microsoft.Practices.Prism.Events;

namespace ZenreVex.FilterEditor
{
    /// <summary>
    /// Prism event that passes the action view model which has just been unselected.
    /// </summary>
    public class ActionInFilterUnselected : CompositePresentationEvent<ActionInFilterViewModel> { }
}
