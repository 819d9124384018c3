using System.Windows;

using ZenreVex.Common;

using ZenreVex.Hud;

namespace ZenreVex.Replayer
{
    /// <summary>
    /// Interaction logic for ReplayerWindow.xaml
    /// </summary>
    public partial class ReplayerWindow
    {
        private readonly bool isPopupReplayer;
        private ReplayerViewModel replayerViewModel => DataContext as ReplayerViewModel;

        private double relativeWidth;
        private double relativeHeight;
        private double relativeLeft;

        public ReplayerHudController HudController;

        private void CloseReplayer()
        {
            replayerViewModel.OnReplayerClosed();
            HudController?.Dispose();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Captures the table's width-to-height ratio plus the fixed chrome sizes at load time;
            // resizing later keeps this ratio.
            relativeWidth = ReplayingHandViewRoot.ActualWidth / ReplayingHandViewRoot.ActualHeight;
            // Height taken by chrome around the table, e.g. 500 window minus 460 table gives 40.
            relativeHeight = ActualHeight - ReplayingHandViewRoot.ActualHeight;
            // Horizontal margin on each side of the table.
            relativeLeft = (ActualWidth - ReplayingHandViewRoot.ActualWidth) / 2;

            // Only the popup replayer gets a HUD overlay, and it needs the window handle, which
            // exists only after load.
            if (!isPopupReplayer)
                return;

            HudController = new ReplayerHudController(new System.Windows.Interop.WindowInteropHelper(this).Handle, replayerViewModel);
            HudController.OnHandStarted(replayerViewModel.CurrentHand.Hand, replayerViewModel.CurrentHand.NicknameOnPrefferedSeat);
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // When the width changes, the height is derived from the new width; otherwise the
            // width is recomputed from the new height. With ratio 1.6, chrome 40 and margin 10, a
            // height of 500 gives a width of 460*1.6+20 = 756. The ratio is known only once the
            // window is loaded, and the first layout comes before that.
            if (!IsLoaded)
                return;
            if (sizeInfo.WidthChanged)
                Height = relativeHeight + (sizeInfo.NewSize.Width - relativeLeft * 2) / relativeWidth;
            else
                Width = (sizeInfo.NewSize.Height - relativeHeight) * relativeWidth + relativeLeft * 2;
        }

        public ReplayerWindow(bool isPopupReplayer)
        {
            this.isPopupReplayer = isPopupReplayer;
            InitializeComponent();
        }

        /// <summary>
        /// Closing can reach OnReplayerClosed from both Closing and Closed; the stop runs only
        /// while StopCommand can execute.
        /// </summary>
        private void OnClosed(object sender, System.EventArgs e)
        {
            replayerViewModel?.OnReplayerClosed();
        }

        private void OnWindowClosing(object sender, System.EventArgs e)
        {
            CloseReplayer();
        }
    }
}
