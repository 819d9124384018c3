/*
 * Attached property that tells an ILoadedObserver when its element has loaded. ObserverChanged
 * reacts only to a non-null value. It calls OnLoaded at once if the element is already loaded, and
 * otherwise subscribes to Loaded.
 */
using System.Windows;

namespace Common
{
    public static class LoadedObserverHelper
    {
        public static readonly DependencyProperty ObserverProperty =
            DependencyProperty.RegisterAttached("Observer", typeof(ILoadedObserver), typeof(LoadedObserverHelper), new PropertyMetadata(null, ObserverChanged));

        public static ILoadedObserver GetObserver(DependencyObject obj)
        {
            return (ILoadedObserver)obj.GetValue(ObserverProperty);
        }

        public static void SetObserver(DependencyObject obj, ILoadedObserver value)
        {
            obj.SetValue(ObserverProperty, value);
        }


        static void ObserverChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                var el = d as FrameworkElement;
                if (el.IsLoaded)
                {
                    GetObserver(el).OnLoaded();
                }
                else
                {
                    // The handler reads the observer when Loaded fires, so it calls whichever
                    // observer is attached at that moment.
                    el.Loaded += (s, e1) =>
                    {
                        GetObserver(el).OnLoaded();
                    };
                }

            }
        }
    }
}
