using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataView;
using ZenreVex.Model;

namespace ZenreVex.Hud
{
    /// <summary>
    /// The menu of a HUD on a table; HudMenuMoved tells how far it was dragged. Its context menu
    /// opens the dialog that switches the HUD profile or the game type of the table.
    /// </summary>
    public class HudMenuLogical : FrameworkElementLogical
    {
        private readonly ISwitchProfileDialogObserver _observer;
        private readonly GameTypeOption _gameTypeOption;

        public HudMenuLogical(ISwitchProfileDialogObserver observer, GameTypeOption gameTypeOption)
        {
            _observer = observer;
            _gameTypeOption = gameTypeOption;
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
        }

        /// <summary>
        /// Builds a new view on every call, with its own menu item and handlers.
        /// </summary>
        public override FrameworkElement GetRootView()
        {
            var switchItem = new MenuItem { Header = Properties.Config.SwitchProfileGametype };
            // Each click opens a separate, modeless, topmost window, so several can be open at
            // once.
            switchItem.Click += (s, e) => new Window
            {
                Title = Properties.Config.SwitchProfileGametype,
                SizeToContent = SizeToContent.WidthAndHeight,
                Topmost = true,
                Content = new SwitchProfileGametypeDialogView { DataContext = new SwitchProfileGametypeDialogViewModel(_observer, _gameTypeOption) }
            }.Show();

            var result = new Border
            {
                Background = "#2C2C2C".ToBrush(),
                Padding = new Thickness(4, 1, 4, 1),
                Child = new TextBlock { Text = Properties.Config.HudGeneral, Foreground = Brushes.White },
                ContextMenu = new ContextMenu { Items = { switchItem } }
            };
            // Dragging with the left mouse moves the menu only while the condition holds, that is,
            // while HUDs are not locked.
            MovingHelper.SetEnabled(result, true);
            MovingHelper.SetMoveByLeftMouse(result, true);
            MovingHelper.SetCondition(result, () => !ConfigHudGeneral.I.IsHudLocked);
            // The event carries this instance along with the delta, so handlers know which menu
            // was moved.
            MovingHelper.AddMovedHandler(result, (s, e) => Workflow.EventAggregator.GetEvent<HudMenuMoved>()
                .Publish(new HudMenuMovedEventArgs { HudMenuLogical = this, Delta = e.Delta }));
            return result;
        }
    }
}
