using System.Collections.ObjectModel;
using System.Linq;
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.FilterEditor
{
    /// <summary>
    /// View model of one street of a filter: its action rows and street details.
    /// </summary>
    public class StreetFilterOptionsViewModel : ViewModelBase<StreetFilterOptions>
    {
        public StreetFilterOptionsViewModel(StreetFilterOptions model, Streets street, UndoRedoManager undoRedoManager)
        {
            model.Street = street;
            Model = model;
            Street = street;
            UndoRedoManager = undoRedoManager;
            StreetDetails = new StreetDetailsViewModel(model.GetOrCreateStreetDetails());
            ActionRows = new ObservableCollection<ActionRowViewModel>(
                model.ActionRows.Select(x => new ActionRowViewModel(x, undoRedoManager, this)));
            // The last row is the empty one where new actions are added.
            if (ActionRows.Count == 0 || !ActionRows.Last().IsActionsEmpty)
                ActionRows.Add(new ActionRowViewModel(new ActionRow(), undoRedoManager, this));
        }

        public Streets Street { get; }

        public UndoRedoManager UndoRedoManager { get; }

        public StreetDetailsViewModel StreetDetails { get; }

        public ObservableCollection<ActionRowViewModel> ActionRows { get; }

        /// <summary>
        /// Keeps one empty row at the end of the street, so the user can always add a row.
        /// </summary>
        public void OnChildRowItemsChanged(ActionRowViewModel row)
        {
            if (!ActionRows.Last().IsActionsEmpty)
                ActionRows.Add(new ActionRowViewModel(new ActionRow(), UndoRedoManager, this));
            else
                while (ActionRows.Count > 1 && ActionRows[ActionRows.Count - 2].IsActionsEmpty)
                    ActionRows.RemoveAt(ActionRows.Count - 2);
        }

        public override StreetFilterOptions GetModel(StreetFilterOptions model)
        {
            model.Street = Street;
            model.ActionRows = ActionRows.Where(x => !x.IsActionsEmpty).Select(x => x.GetModel()).ToList();
            return model;
        }
    }
}
