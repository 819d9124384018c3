using System.Windows;
using Common;
using ZenreVex.Database;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The nickname of the player, in the cell's font; a click on it sets his colour marker.
    /// </summary>
    public class NicknameCellContentViewLogical : TextBlockLogical
    {
        private readonly StatisticsViewData data;

        public NicknameCellContentViewLogical(NicknameCellContent content, StatisticsViewData data, StatisticsViewContext context)
        {
            this.data = data;
            Text = data.Nickname;
            FontOptions = (content.FontOptions ?? ZenreVex.Common.FontOptions.Default).Clone();
        }

        /// <summary>
        /// A click on the nickname opens the player's colour marker dialog, in place of the popup
        /// the HUD item opens.
        /// </summary>
        public override FrameworkElement GetRootView()
        {
            var view = base.GetRootView();
            view.MouseLeftButtonDown += (s, e) =>
            {
                new ColorMarkerDialogView
                {
                    Title = data.Nickname,
                    DataContext = new ColorMarkerDialogViewModel(data.Player, data.GameTypeOption, Workflow.Get<IColorMarkersProvider>())
                }.Show();
                e.Handled = true;
            };
            return view;
        }
    }
}
