using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Common
{
    /// <summary>
    /// Published once the main window has loaded.
    /// </summary>
    public class ApplicationLoaded : CompositePresentationEvent<object>
    {
    }
}
