// SKELETON
using System.Collections.Generic;
using System.Windows;

namespace ZenreVex.DataView
{
    public class FrameworkElementLogical
    {
        public virtual FrameworkElement GetRootView() { return null; }
        public virtual FrameworkElement UpdateRootView(FrameworkElement rootView) { return rootView; }
        public virtual void AddChild(FrameworkElement rootView, FrameworkElement child) { }
        public virtual void RemoveChild(FrameworkElement rootView, FrameworkElement child) { }
        public virtual IEnumerable<FrameworkElement> GetChildrenViews(FrameworkElement rootView) { return null; }
    }
}
