using System.Collections.Generic;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Shows the mass-clone dialog (MassCloneDialogView) with OK and Cancel.
    /// </summary>
    public class MassCloneDialogService : IMassCloneDialogService
    {
        public MassCloneDialogResult ShowDialog(List<int> filtersIds)
        {
            var viewModel = new MassCloneDialogViewModel(filtersIds, new MassCloneDialogResult());
            var view = new MassCloneDialogView { DataContext = viewModel };
            view.InitializeComponent();
            return new DialogService().ShowOkCancelDialog(viewModel, view);
        }
    }
}
