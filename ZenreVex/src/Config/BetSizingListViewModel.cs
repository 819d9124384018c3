using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using Range = ZenreVex.Common.Range;
using ZenreVex.FilterEditor;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    /// <summary>
    /// The editable list of bet sizing options of a filter.
    /// </summary>
    public class BetSizingListViewModel : ListViewModel<BetSizingOption, BetSizingOptionViewModel>
    {
        public BetSizingListViewModel(List<BetSizingOption> options, UndoRedoManager undoRedoManager)
            : base(options, undoRedoManager, Create)
        {
        }

        /// <summary>
        /// Adds an option whose amount and stack ranges do not restrict yet, with an id of its own
        /// in the bet sizing stats (0 is the id of no option).
        /// </summary>
        public override void OnAddNewItemExecute()
        {
            var id = (short)(Items.Select(x => (int)x.Model.IdShort).DefaultIfEmpty().Max() + 1);
            AddItem(Create(new BetSizingOption { AmountRange = Range.ZeroToInf, StacksizeToXRange = Range.ZeroToInf, IdShort = id }));
        }

        private static BetSizingOptionViewModel Create(BetSizingOption option)
        {
            var viewModel = new BetSizingOptionViewModel { Model = option };
            viewModel.SetModel(option);
            return viewModel;
        }
    }
}
