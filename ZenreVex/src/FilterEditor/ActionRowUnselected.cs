/*
 * Prism event type whose payload is the affected ActionRowViewModel.
 */
using ZenreVex.FilterEditor;
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.FilterEditor
{
    public class ActionRowUnselected : CompositePresentationEvent<ActionRowViewModel> { }
}
