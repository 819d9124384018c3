using Microsoft.Practices.Prism.Events;

namespace Common.CompositeEvents
{
    /// <summary>
    /// Prism composite event with an untyped object payload; it declares no members of its own.
    /// </summary>
    public class ApplicationClosing : CompositePresentationEvent<object>
    {
    }
}
