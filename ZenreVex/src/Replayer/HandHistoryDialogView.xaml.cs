using System.Windows.Controls;

namespace ZenreVex.Replayer
{
    /// <summary>
    /// Логика взаимодействия для HandHistoryDialogView.xaml
    /// </summary>
    public partial class HandHistoryDialogView : UserControl
    {
    }
}
