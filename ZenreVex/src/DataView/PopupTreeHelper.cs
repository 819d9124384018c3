using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using HudBase.GlobalFilter;
using ActionDelayHelper = Common.ActionDelayHelper;

namespace ZenreVex.DataView
{
    /// <summary>
    /// This class contains methods and dependency properties used to arrange popup windows into a tree.
    /// How to use this class:
    /// 1. Setup the Guid for the RootElement element (not for popup), and for popup itself:
    ///    PopupTreeHelper.SetGuid(RootElement, popupWindow);
    /// 2. On Mouse leave from rootElement set behavior to close it when mouse is not on its guid popup tree:
    ///    rootElement.MouseLeave += (a,b) => PopupTreeHelper.ClosePopupsTree(PopupTreeHelper.GetGuid(rootElement));
    /// 3. On mouse leave from popup window set behavior to close it when mouse is not on its guid popup tree:
    ///    popupWindow.MouseLeave += (a,b) => PopupTreeHelper.ClosePopupsTree(PopupTreeHelper.GetGuid(popupWindow));
    /// </summary>
    public class PopupTreeHelper 
    {
        /// <summary>
        /// Binds guid of popup tree to element. 
        /// Popup elements guid has to be Guid.Empty or Guid of its associated parent element.
        /// </summary>
        public static readonly DependencyProperty GuidProperty =
            DependencyProperty.RegisterAttached("Guid", typeof(Guid), typeof(PopupTreeHelper),
                new FrameworkPropertyMetadata(Guid.Empty));

        /// <summary>
        /// Binds parent popup element for given popup window.
        /// </summary>
        public static readonly DependencyProperty ParentElementProperty =
            DependencyProperty.RegisterAttached("ParentElement", typeof(UIElement), typeof(PopupTreeHelper),
                new PropertyMetadata(null));

        /// <summary>
        /// Child popup window of a specified parent element.
        /// </summary>
        public static readonly DependencyProperty ChildPopupWindowProperty =
            DependencyProperty.RegisterAttached("ChildPopupWindow", typeof(Window), typeof(PopupTreeHelper),
                new PropertyMetadata(null));

        /// <summary>
        /// Factory called on hover to build the popup for an element; it may return null to open
        /// nothing.
        /// </summary>
        public static readonly DependencyProperty CreatePopupFuncProperty =
            DependencyProperty.RegisterAttached("CreatePopupFunc", typeof(Func<Window>), typeof(PopupTreeHelper), new PropertyMetadata(null));

        /// <summary>
        /// We are saving parent element which was used to draw given drawn element.
        /// For example value of a dependency property which is a type of DrawingVisual.
        /// </summary>
        public static readonly DependencyProperty ParentDrawnElementProperty =
            DependencyProperty.RegisterAttached("ParentDrawnElement", typeof(object), typeof(PopupTreeHelper),
                new PropertyMetadata(null));

        /// <summary>
        /// If popup was opened using mouse over we are remembering mouse position on screen.
        /// </summary>
        public static readonly DependencyProperty MouseLocationWhenOpenedProperty =
            DependencyProperty.RegisterAttached("MouseLocationWhenOpened", typeof(Point), typeof(PopupTreeHelper),
                new PropertyMetadata(default(Point)));

        /// <summary>
        /// Base wait in milliseconds before a popup chain closes after the pointer leaves.
        /// </summary>
        public const int BaseClosingPopupsDelaysMs = 300;

        #region Accessors.

        [MethodImpl(MethodImplOptions.NoInlining)]        public static Point GetMouseLocationWhenOpened(DependencyObject obj)
        {
            return (Point)obj.GetValue(MouseLocationWhenOpenedProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]        public static void SetMouseLocationWhenOpened(DependencyObject obj, Point value)
        {
            obj.SetValue(MouseLocationWhenOpenedProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]        public static object GetParentDrawnElement(DependencyObject obj)
        {
            return obj.GetValue(ParentDrawnElementProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]        public static void SetParentDrawnElement(DependencyObject obj, object value)
        {
            obj.SetValue(ParentDrawnElementProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]        public static Func<Window> GetCreatePopupFunc(DependencyObject obj)
        {
            return (Func<Window>)obj.GetValue(CreatePopupFuncProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]        public static void SetCreatePopupFunc(DependencyObject obj, Func<Window> value)
        {
            obj.SetValue(CreatePopupFuncProperty, value);
        }

        /// <summary>
        /// Gets guid which serves as an ID of the popup tree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]        public static Guid GetGuid(DependencyObject obj)
        {
            return (Guid)obj.GetValue(GuidProperty);
        }

        /// <summary>
        /// Sets guid which serves as an ID of the popup tree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]        public static void SetGuid(DependencyObject obj, Guid value)
        {
            obj.SetValue(GuidProperty, value);
        }

        /// <summary>
        /// Gets parent popup element for given window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]        public static UIElement GetParentElement(DependencyObject obj)
        {
            return (UIElement)obj.GetValue(ParentElementProperty);
        }

        /// <summary>
        /// Sets parent popup element for given window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]        public static void SetParentElement(DependencyObject obj, UIElement value)
        {
            obj.SetValue(ParentElementProperty, value);
        }

        /// <summary>
        /// Gets child popup window for given parent window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]        public static Window GetChildPopupWindow(DependencyObject obj)
        {
            return (Window)obj.GetValue(ChildPopupWindowProperty);
        }

        /// <summary>
        /// Sets child popup window for given parent element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]        public static void SetChildPopupWindow(DependencyObject obj, Window value)
        {
            obj.SetValue(ChildPopupWindowProperty, value);
        }

        #endregion

        #region OnMouseHovered

        /// <summary>
        /// Opens at most one popup per root element: a visible child popup already linked to the
        /// element suppresses a second one. Any exception is logged as a warning rather than thrown
        /// into the event handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]        public static void OnMouseHovered(object sender, RoutedEventArgs e)
        {
            Window popup = null;
            // Nothing opens while the interface is hidden.
            if (GlobalFilterApi.IsInterfaceHidden)
                return;
            try
            {
                var rootElement = (UIElement)sender;

                Window parent = GetChildPopupWindow(rootElement);
                if (parent is {IsVisible: true})
                    return;

                // The create delegate must be set on the element; a null delegate throws and ends
                // up in the catch below, while a null window just means no popup.
                popup = GetCreatePopupFunc(rootElement)();
                if (popup == null)
                    return;
                // The guid must be set before the links and before Show, since the MouseLeave
                // handlers close windows by guid.
                PopupTreeHelper.SetGuid(rootElement, popup);
                PopupTreeHelper.SetParentElement(popup, rootElement);
                PopupTreeHelper.SetChildPopupWindow(rootElement, popup);

                PopupTreeHelper.SetMouseLocationWhenOpened(popup, MouseHelper.GetMousePositionOnScreen());
                // Linking the popup to the window that hosts the element lets CloseAllChildPopups
                // walk from that window down the chain.
                Window parentWindow = rootElement.FindParentWindow();
                if (parentWindow != null)
                    PopupTreeHelper.SetChildPopupWindow(parentWindow, popup);

                // Attached on every new window; a popup returned twice by the delegate would get
                // the handler once per hover.
                popup.MouseLeave += OnMouseLeavePopup;
                popup.Show();
            }
            catch (Exception ex)
            {
                LogSessions.Main.LogExceptionUnique("in PopupTreeHelper.OnMouseHovered", ex, null, Level.Warning);
            }
        }

        #endregion

        #region OnMouseLeavePopup

        /// <summary>
        /// The pointer left a popup window. With nothing under it the whole tree closes; moving
        /// onto the element that owns this popup keeps it open; moving into a window of the same
        /// tree closes only that window's chain of children.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]        public static void OnMouseLeavePopup(object sender, MouseEventArgs e)
        {
            UIElement elUnderMouse = HitTestHelper.GetElementUnderMouse();
            if (elUnderMouse == null)
            {
                Window closer = (Window)sender;
                Guid guid = GetGuid(closer);
                PopupTreeHelper.ClosePopupsTree(guid);
                return;
            }

            // Pointer went back onto the root element that opened this popup, so the popup stays.
            if (Equals(PopupTreeHelper.GetChildPopupWindow(elUnderMouse), sender))
                return;

            //if we are going to child popup, parent guid has to be equal to child guid
            Window parentWindow = elUnderMouse.FindParentWindow();
            if (parentWindow != null)
            {
                Guid parentGuid = GetGuid(parentWindow);
                // Same guid means the pointer stayed inside the tree, so the window under the
                // pointer and its ancestors survive.
                if (parentGuid.Equals(GetGuid((Window)sender)))
                {
                    CloseAllChildPopups(parentWindow);
                }
                else
                {
                    Guid senderGuid = GetGuid((Window)sender);
                    PopupTreeHelper.ClosePopupsTree(senderGuid);
                }
            }
            else
            {
                Guid senderGuid = GetGuid((Window)sender);
                PopupTreeHelper.ClosePopupsTree(senderGuid);
            }
        }

        #endregion

        #region OnMouseLeave

        /// <summary>
        /// Closing is delayed and re-checked so the pointer can cross the gap into the child popup;
        /// the close action runs only if the second delegate still finds the pointer outside that
        /// child window when the delay ends.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]        public static async void OnMousLeaveRootElement(object sender, MouseEventArgs e)
        {
            var elUnderMouse = HitTestHelper.GetElementUnderMouse();
            var rootElement = (UIElement)sender;
            var guid = GetGuid(rootElement);

            if (elUnderMouse != null)
            {
                // Pointer is on an element whose child popup is this root element itself, so
                // nothing is closed.
                if (Equals(GetChildPopupWindow(elUnderMouse), rootElement))
                    return;

                Window elUnderMouseParentWindow = elUnderMouse.FindParentWindow();
                // Pointer moved onto another window in the same tree, so only the popups below
                // that window close, never the window the pointer is now on.
                if (elUnderMouseParentWindow != null && GetGuid(elUnderMouseParentWindow).Equals(guid))
                {
                    var childPopupWindow = GetChildPopupWindow(rootElement);
                    if (childPopupWindow != null)
                    {
                        await ActionDelayHelper.ExecuteWithDelayAsync(() => CloseAllChildPopups(elUnderMouseParentWindow),
                            () =>
                            {
                                var currentElUnderMouse = HitTestHelper.GetElementUnderMouse();
                                Window currentParentWindow = currentElUnderMouse == null
                                    ? null
                                    : currentElUnderMouse.FindParentWindow();
                                // Returns true, allowing the close, unless the pointer now rests
                                // inside the child popup; a null element under the pointer also
                                // counts as outside.
                                return !Equals(currentParentWindow, childPopupWindow);
                            }, GetDelayMs(childPopupWindow, BaseClosingPopupsDelaysMs));
                    }
                }
                else
                {
                    var childPopupWindow = GetChildPopupWindow(rootElement);
                    if (childPopupWindow != null)
                    {
                        // Pointer went to an unrelated element, so every unpinned window carrying
                        // this tree's guid is closed after the delay.
                        await ActionDelayHelper.ExecuteWithDelayAsync(() => PopupTreeHelper.ClosePopupsTree(guid),
                            () =>
                            {
                                var currentElUnderMouse = HitTestHelper.GetElementUnderMouse();
                                Window currentParentWindow = currentElUnderMouse == null
                                    ? null
                                    : currentElUnderMouse.FindParentWindow();
                                return !Equals(currentParentWindow, childPopupWindow);
                            }, GetDelayMs(childPopupWindow, BaseClosingPopupsDelaysMs));
                    }
                }
            }
            else
            {
                // Pointer is over no element of the app; the child popup is read inside the check,
                // not before it, so a popup opened during the delay still keeps the tree open.
                await ActionDelayHelper.ExecuteWithDelayAsync(() => PopupTreeHelper.ClosePopupsTree(guid),
                    () =>
                    {
                        var currentElUnderMouse = HitTestHelper.GetElementUnderMouse();
                        if (currentElUnderMouse == null)
                            return true;
                        var childPopupWindow = GetChildPopupWindow(rootElement);
                        if (childPopupWindow == null)
                            return true;
                        return !Equals(currentElUnderMouse.FindParentWindow(), childPopupWindow);
                    }, GetDelayMs(null, BaseClosingPopupsDelaysMs));
            }
        }

        #endregion

        #region Utility methods

        /// <summary>
        /// Determines if mouse is over popup tree (parent or one of its popup child windows).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]        public static bool IsMouseOverPopupTree(Guid popupTreeGuid)
        {
            // Only the element under the pointer is compared, so an element without its own guid
            // counts as outside even when it sits inside a tree window.
            UIElement elUnderMouse = HitTestHelper.GetElementUnderMouse();
            if (elUnderMouse == null)
                return false;
            return GetGuid(elUnderMouse) == popupTreeGuid;
        }

        /// <summary>
        /// Set the same guid for MouseHovered element and its popup
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]        public static void SetGuid(UIElement rootElement, Window popupWindow)
        {
            Window p = rootElement.FindParentWindow();
            Guid guid;
            if (p == null || GetGuid(p) == Guid.Empty)
                guid = Guid.NewGuid();
            else
                guid = GetGuid(p);
            PopupTreeHelper.SetGuid(rootElement, guid);
            PopupTreeHelper.SetGuid(popupWindow, guid);
        }

        /// <summary>
        /// Guid.Empty marks elements outside any tree, so it never closes anything; otherwise every
        /// app window with the guid closes except pinned ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]        public static void ClosePopupsTree(Guid guid)
        {
            if (guid != Guid.Empty)
                AppWindowsHelper.CloseWindows(x => PopupTreeHelper.GetGuid(x) == guid && !x.GetIsPinned());
        }
        
        /// <summary>
        /// Takes the popup from whose element we gathered parents and close all of them. 
        /// </summary>
        /// <param name="el">Element from which we are derived the popup</param>
        [MethodImpl(MethodImplOptions.NoInlining)]        public static void CloseAllChildPopupsOfParentWindow(UIElement el)
        {
            var popup = el.FindParentWindow();
            CloseAllChildPopups(popup);
        }

        /// <summary>
        /// Follows ChildPopupWindow links from the given window downward, closing each child but
        /// not the window itself. A pinned child stays open yet the walk still goes on past it. A
        /// null window does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]        public static void CloseAllChildPopups(Window popup)
        {
            if (popup == null)
                return;
            Window childWindow = PopupTreeHelper.GetChildPopupWindow(popup);
            while (childWindow != null)
            {
                childWindow.CloseIfNotPinned();
                childWindow = PopupTreeHelper.GetChildPopupWindow(childWindow);
            }
        }

        /// <summary>
        /// The window is not used; every call gets the base delay, 300 ms by default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]        public static int GetDelayMs(Window wnd, int baseDelayMs = BaseClosingPopupsDelaysMs)
        {
            return baseDelayMs;
        }

        /// <summary>
        /// The position and size arguments are not used; the base delay is returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]        public static int GetDelayMs(double popupX, double popupY, double popupWidth, double popupHeight, 
            Point initialMousePosition, Point currentMousePosition, int baseDelayMs)
        {
            return baseDelayMs;
        }

        #endregion
    }
}
