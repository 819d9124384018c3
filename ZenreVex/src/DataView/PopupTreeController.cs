/*
 * Attaches hover-driven popups to a WPF element. The popup factory is stored against the element,
 * hover detection is turned on with PopupTreeHelper's hover handler, and leaving the element is
 * routed to PopupTreeHelper as well. The two constructors do the same work for UIElement and
 * FrameworkContentElement.
 */
using System;
using System.Windows;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
    public class PopupTreeController
    {
        private readonly Func<Window> _getPopupWindowFunc;
        public PopupTreeController(UIElement el, Func<Window> getPopupWindowFunc, int mouseHoverDelayMs = 0)
        {
            PopupTreeHelper.SetCreatePopupFunc(el, getPopupWindowFunc);
            
            MouseHovering.SetEnable(el, true);
            MouseHovering.AddMouseHoverHandler(el, PopupTreeHelper.OnMouseHovered);
            
            // Zero leaves MouseHovering's delay unset instead of writing 0.
            if (mouseHoverDelayMs != 0)
            {
                MouseHovering.SetDelayMs(el, mouseHoverDelayMs);
            }
            
            el.MouseLeave += PopupTreeHelper.OnMousLeaveRootElement;
        }

        public PopupTreeController(FrameworkContentElement el, Func<Window> getPopupWindowFunc, int mouseHoverDelayMs = 0)
        {
          PopupTreeHelper.SetCreatePopupFunc(el, getPopupWindowFunc);  
          
          MouseHovering.SetEnable(el, true);
          MouseHovering.AddMouseHoverHandler(el, PopupTreeHelper.OnMouseHovered);
          
          if (mouseHoverDelayMs != 0)
          {
              MouseHovering.SetDelayMs(el, mouseHoverDelayMs);
          }
            
          el.MouseLeave += PopupTreeHelper.OnMousLeaveRootElement;
        }
    }
}
