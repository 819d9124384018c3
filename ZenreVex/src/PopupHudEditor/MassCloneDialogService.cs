using System.Collections.Generic;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Shows the mass-clone dialog (MassCloneDialogView) with OK and Cancel.
    /// </summary>
    public class MassCloneDialogService : IMassCloneDialogService
    {
        public MassCloneDialogResult ShowDialog(List<int> filtersIds)
        {
            // Starts on no stack limit and any number of players, so nothing is changed until the
            // user sets it.
            var initialResult = new MassCloneDialogResult
            {
                EffStackOnFirstActionRange = new Range(0, double.PositiveInfinity),
                PlayersCount = new Range(2, 10),
            };
            var viewModel = new MassCloneDialogViewModel(filtersIds, initialResult);
            var view = new MassCloneDialogView { DataContext = viewModel };
            view.InitializeComponent();
            return new DialogService().ShowOkCancelDialog(viewModel, view);
        }
    }
}
