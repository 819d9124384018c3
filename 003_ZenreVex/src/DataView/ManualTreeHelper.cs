// SKELETON
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.DataView
{
    public static class ManualTreeHelper
    {
        public static FrameworkElement BuildVisualTree(Panel parent, FrameworkElementLogical logical, Func<bool> toCancel)
        {
            var rootView = logical.GetRootView();
            parent?.Children.Add(rootView);
            return rootView;
        }

        public static void UpdateVisualTree(FrameworkElementLogical logical, Func<bool> toCancel) { }
    }
}
