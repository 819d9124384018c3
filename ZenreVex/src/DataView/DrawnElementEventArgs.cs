using System.Windows;

namespace ZenreVex.DataView
{
    public class DrawnElementEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// The drawn element under the mouse, as the hit tester returned it.
        /// </summary>
        public object DrawnElement;

        public DrawnElementEventArgs(RoutedEvent routedEvent, object drawnElement) : base(routedEvent)
        {
            DrawnElement = drawnElement;
        }
    }
}
