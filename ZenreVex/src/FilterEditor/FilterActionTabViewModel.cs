using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;


namespace ZenreVex.FilterEditor
{
    /// <summary>
    /// View model. Filter with action tabs.
    /// </summary>
    public class FilterActionTabViewModel : ViewModelBase<Filter>, ISelectable, ISelectionScope, IUndoRedoScope
    {
        #region private variables

        private UndoRedoManager _undoRedoManager;
        private Action<FilterActionTabViewModel> _selectedHandler;
        private bool _doNotFireOnStreetsChangeProperty;
        private bool _isSelected;
        private bool _isStreetsOr;
        private bool _isDefault;
        private StreetFilterOptionsViewModel _preflopOptions;
        private StreetFilterOptionsViewModel _flopOptions;
        private StreetFilterOptionsViewModel _turnOptions;
        private StreetFilterOptionsViewModel _riverOptions;

        private ActionInFilterViewModel _selectedAction;
        private ActionRowViewModel _selectedActionRow;
        private StreetFilterOptionsViewModel _selectedStreet;
        #endregion


        public FilterActionTabViewModel(Filter model, UndoRedoManager undoRedoManager, bool setModel, object parent)
        {
            _undoRedoManager = undoRedoManager;
            Model = model;
            Parent = parent;
            Workflow.EventAggregator.GetEvent<ActionRowSelected>().Subscribe(OnSelectedActionRowChanged);
            Workflow.EventAggregator.GetEvent<ActionInFilterSelected>().Subscribe(OnSelectedActionChanged);
            Workflow.EventAggregator.GetEvent<ActionAdded>().Subscribe(OnRowActionAdded);
            Workflow.EventAggregator.GetEvent<ActionRemoved>().Subscribe(OnRowActionRemoved);
            Workflow.EventAggregator.GetEvent<ActionRemoved>().Subscribe(OnRowActionRemoved2);
            if (setModel)
                SetModel(model);
        }

        #region public variables

        /// <summary>
        /// Object to manage undo and redo operations on this filter.
        /// </summary>
        public UndoRedoManager UndoRedoManager
        {
            get { return _undoRedoManager; }
            set { _undoRedoManager = value; }
        }

        /// <summary>
        /// This event is fired when filter is selected.
        /// </summary>
        public event Action<FilterActionTabViewModel> Selected
        {
            add
            {
                Action<FilterActionTabViewModel> initialyHandler;
                Action<FilterActionTabViewModel> currentlyHandler = _selectedHandler;

                // Lock-free add: the handler list is rebuilt from a snapshot, and the swap only
                // succeeds if no other thread changed the field in the meantime. Otherwise the
                // loop retries with the newer value, so a concurrent subscribe is never lost.
                do
                {
                    initialyHandler = currentlyHandler;
                    Action<FilterActionTabViewModel> changedHandler = (Action<FilterActionTabViewModel>)Delegate.Combine(initialyHandler, value);
                    currentlyHandler = Interlocked.CompareExchange<Action<FilterActionTabViewModel>>(ref _selectedHandler, changedHandler, initialyHandler);
                } while (currentlyHandler != initialyHandler);
            }
            remove
            {
                Action<FilterActionTabViewModel> initialyHandler;
                Action<FilterActionTabViewModel> currentlyHandler = _selectedHandler;

                // Same retry loop as add. Removing a handler that was never added leaves the list
                // unchanged.
                do
                {
                    initialyHandler = currentlyHandler;
                    Action<FilterActionTabViewModel> changedHandler = (Action<FilterActionTabViewModel>)Delegate.Remove(initialyHandler, value);
                    currentlyHandler = Interlocked.CompareExchange<Action<FilterActionTabViewModel>>(ref _selectedHandler, changedHandler, initialyHandler);
                } while (currentlyHandler != initialyHandler);
            }
        }
        #endregion

        /// <summary>
        /// Puts Filter model to view model.
        /// </summary>
        /// <param name="model">Filter to put to tab.</param>
        public override void SetModel(Filter model)
        {
            //street changes are not handled while street options are being created.
            this._doNotFireOnStreetsChangeProperty = true;

            // Each street gets a view model even when the filter has no options saved for it; a
            // fresh StreetFilterOptions stands in, so the four street properties are never null
            // after SetModel and the lookups below can read them without checks.
            PreflopOptions = new StreetFilterOptionsViewModel(model.GetStreetOptions(Streets.Preflop) ?? new StreetFilterOptions(), Streets.Preflop, this.UndoRedoManager);
            FlopOptions = new StreetFilterOptionsViewModel(model.GetStreetOptions(Streets.Flop) ?? new StreetFilterOptions(), Streets.Flop, this.UndoRedoManager);
            TurnOptions = new StreetFilterOptionsViewModel(model.GetStreetOptions(Streets.Turn) ?? new StreetFilterOptions(), Streets.Turn, this.UndoRedoManager);
            RiverOptions = new StreetFilterOptionsViewModel(model.GetStreetOptions(Streets.River) ?? new StreetFilterOptions(), Streets.River, this.UndoRedoManager);

            // These handlers are anonymous delegates, so they cannot be unsubscribed later.
            // Calling SetModel again leaves the old street objects still pointing at this tab.
            PreflopOptions.StreetDetails.IsDefaultChanged += delegate () { OnStreetsChange(); };
            FlopOptions.StreetDetails.IsDefaultChanged += delegate () { OnStreetsChange(); };
            TurnOptions.StreetDetails.IsDefaultChanged += delegate () { OnStreetsChange(); };
            RiverOptions.StreetDetails.IsDefaultChanged += delegate () { OnStreetsChange(); };

            this.IsStreetsOr = model.IsStreetsOR;

            // The flag is cleared before the single recalculation below. If that call moved above
            // this line, it would return at once and IsDefault would keep its old value.
            this._doNotFireOnStreetsChangeProperty = false;
            OnStreetsChange();
        }

        /// <summary>
        /// In this function we produce Filter model from this view model.
        /// </summary>
        /// <param name="model">Model to take as base. (It is useful if you want to config fields that are not used in this view model, but need to remain as they are).</param>
        /// <returns>Produced Filter model.</returns>
        public override Filter GetModel(Filter model)
        {
            // The model's street list is rebuilt from scratch. Only non-default streets are
            // written back, so a filter with every street at its defaults is saved with an empty
            // list.
            model.Streets.Clear();

            StreetFilterOptions preflop = this.PreflopOptions.GetModel();

            //if streets are default or not, depends on whether we should add them.
            if(!preflop.IsDefault())
                model.Streets.Add(preflop);

            StreetFilterOptions flop = this.FlopOptions.GetModel();

            if(!flop.IsDefault())
                model.Streets.Add(flop);

            StreetFilterOptions turn = this.TurnOptions.GetModel();

            if(!turn.IsDefault())
                model.Streets.Add(turn);

            StreetFilterOptions river = this.RiverOptions.GetModel();

            if(!river.IsDefault())
                model.Streets.Add(river);
            
            // Written after the streets so the OR/AND choice is always taken from this tab,
            // whatever the base model held.
            model.IsStreetsOR = this.IsStreetsOr;

            return model;
        }

        #region Properties
        /// <summary>
        /// Specifies whether to switch to this filter's tab.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Handlers fire only on a change to true. Setting true twice, or setting false,
                // raises no Selected event, but the property change is still raised every time.
                bool isChanged = _isSelected != value;
                _isSelected = value;

                if(isChanged && value)
                {
                    // The field is read twice here, so a handler removed on another thread between
                    // the check and the call could leave a null delegate at the call.
                    if(_selectedHandler != null)
                        _selectedHandler(this);
                }

                this.RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Specifies whether use OR or AND when applying filter on streets.
        /// </summary>
        public bool IsStreetsOr
        {
            get { return _isStreetsOr; }
            set
            {
                _isStreetsOr = value;
                this.RaisePropertyChanged("IsStreetsOr");
            }
        }

        /// <summary>
        /// Specifies whether street filter is default or not.
        /// </summary>
        public bool IsDefault
        {
            get { return _isDefault; }
            set { _isDefault = value; this.RaisePropertyChanged("IsDefault"); }
        }

        /// <summary>
        /// Filter options for Preflop street.
        /// </summary>
        public StreetFilterOptionsViewModel PreflopOptions
        {
            get { return _preflopOptions; }
            set { _preflopOptions = value; this.RaisePropertyChanged("PreflopOptions"); }
        }

        /// <summary>
        /// Filter options for flop street, 
        /// </summary>
        public StreetFilterOptionsViewModel FlopOptions
        {
            get { return _flopOptions; }
            set { _flopOptions = value; this.RaisePropertyChanged("FlopOptions"); }
        }

        /// <summary>
        /// Filter options for turn street,
        /// </summary>
        public StreetFilterOptionsViewModel TurnOptions
        {
            get { return _turnOptions; }
            set { _turnOptions = value; this.RaisePropertyChanged("TurnOptions"); }
        }

        /// <summary>
        /// Filter options for river street.
        /// </summary>
        public StreetFilterOptionsViewModel RiverOptions
        {
            get { return _riverOptions; }
            set { _riverOptions = value; this.RaisePropertyChanged("RiverOptions"); }
        }

        /// <summary>
        /// Get or sets selected action in filter.
        /// </summary>
        public ActionInFilterViewModel SelectedAction
        {
            get { return _selectedAction; }
            set { _selectedAction = value;  this.RaisePropertyChanged("SelectedAction"); }
        }

        /// <summary>
        /// Gets or sets selected action row, most common is where "+" button is clicked to add new tag. 
        /// So, based on whether "+" button is clicked corresponding street editor will be selected and filter option object will be available.
        /// </summary>
        public ActionRowViewModel SelectedActionRow
        {
            get { return _selectedActionRow; }
            set { _selectedActionRow = value;  this.RaisePropertyChanged("SelectedActionRow"); }
        }

        /// <summary>
        /// Gets selected street.
        /// </summary>
        public StreetFilterOptionsViewModel SelectedStreet
        {
            get { return _selectedStreet; }
            set { _selectedStreet = value; this.RaisePropertyChanged("SelectedStreet"); }
        }
        #endregion

        /// <summary>
        /// <see cref="ISelectionScope"/>
        /// We need OnSelectionChanged to know about everything that is selected in tab.
        /// </summary>
        /// <param name="args">Arguments of event.</param>
        public void OnSelectionInitiated(SelectionInitiatedArgs args)
        {
            if(args.Source is ActionInFilterViewModel)
            {
                //we also need row, to select row (scrolling)
                SelectAction(args.Source as ActionInFilterViewModel);
                // The parent row is looked up so the row is selected too and can be scrolled into
                // view. If the action belongs to no street, GetParentActionRow returns null.
                SelectActionRow(this.GetParentActionRow(args.Source as ActionInFilterViewModel));
                return;
            }
            else if(args.Source is ActionRowViewModel)
            {
                SelectActionRow(args.Source as ActionRowViewModel);
                return;
            }
        }

        /// <summary>
        /// Check <see cref="SelectAction"/> .
        /// </summary>
        /// <param name="action">Action selected.</param>
        public void SelectAction(ActionInFilterViewModel action)
        {
            // A null argument that differs from the current selection passes this check and fails
            // when IsSelected is read below. Callers must pass a non-null action.
            if (action == this.SelectedAction)
            {
                return;
            }
            else
            {
                // The old selection is cleared before the new one is stored, so at most one action
                // in this tab is marked selected.
                if (this.SelectedAction != null)
                    this.SelectedAction.IsSelected = false;

                this.SelectedAction = action;

                // Only set when not already selected. This keeps the change from re-entering
                // selection handling through the action's own IsSelected setter.
                if (!action.IsSelected)
                {
                    action.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Selected action row, so filter options tab is posible to determine filter option object.
        /// </summary>
        /// <param name="actionRow"></param>
        public void SelectActionRow(ActionRowViewModel actionRow)
        {
            // Same rule as SelectAction: the argument must be non-null unless it equals the
            // current row, since its IsSelected and Parent are read below.
            if (actionRow == this.SelectedActionRow)
                return;

            if (this.SelectedActionRow != null)
                this.SelectedActionRow.IsSelected = false;

            this.SelectedActionRow = actionRow;

            if (!actionRow.IsSelected)
            {
                actionRow.IsSelected = true;
            }

            // The selected street always follows the selected row. This assumes the row's parent
            // is a StreetFilterOptionsViewModel.
            this.SelectedStreet = actionRow.Parent.Cast<StreetFilterOptionsViewModel>();
        }

        /// <summary>
        /// Gets action row, that contains given action.
        /// </summary>
        /// <param name="action">Action to look for</param>
        /// <returns>Action row which contains given action.</returns>
        public ActionRowViewModel GetParentActionRow(ActionInFilterViewModel action)
        {
            // Streets are searched in playing order. If an action were somehow in two rows, the
            // earliest street wins.
            ActionRowViewModel actionRow = this.PreflopOptions.ActionRows.FirstOrDefault(x => x.Actions.Contains(action));

            if (actionRow != null)
                return actionRow;

            actionRow = this.FlopOptions.ActionRows.FirstOrDefault(x => x.Actions.Contains(action));

            if (actionRow != null)
                return actionRow;

            actionRow = this.TurnOptions.ActionRows.FirstOrDefault(x => x.Actions.Contains(action));

            if (actionRow != null)
                return actionRow;

            actionRow = this.RiverOptions.ActionRows.FirstOrDefault(x => x.Actions.Contains(action));

            return actionRow;
        }

        /// <summary>
        /// Check <see cref="Contains(ActionRowViewModel)"/> .
        /// </summary>
        /// <param name="actionRow">Action row object to look for.</param>
        /// <returns>True if action row is in filter tab.</returns>
        public bool Contains(ActionRowViewModel actionRow)
        {
            if (this.PreflopOptions.ActionRows.Contains(actionRow))
                return true;

            if (this.FlopOptions.ActionRows.Contains(actionRow))
                return true;

            if (this.TurnOptions.ActionRows.Contains(actionRow))
                return true;

            return this.RiverOptions.ActionRows.Contains(actionRow);
        }
        
        /// <summary>
        /// Check <see cref="Contains(ActionInFilterViewModel)"/> .
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public bool Contains(ActionInFilterViewModel action)
        {
            if (this.PreflopOptions.ActionRows.Any(x => x.Actions.Contains(action)))
                return true;

            if (this.FlopOptions.ActionRows.Any(x => x.Actions.Contains(action)))
                return true;

            if (this.TurnOptions.ActionRows.Any(x => x.Actions.Contains(action)))
                return true;

            return this.RiverOptions.ActionRows.Any(x => x.Actions.Contains(action));
        }

        /// <summary>
        /// When event OnStreetsChange is fired on some street option object, this function checks if he hole filter is default.
        /// Even when one of the street options object is not default, hole filter is not default.
        /// </summary>
        private void OnStreetsChange()
        {
            // Skipped while SetModel is building the streets, since some of them are still null at
            // that point.
            if (this._doNotFireOnStreetsChangeProperty)
                return;

            // The tab counts as default only when all four streets have no actions in any row and
            // default street details. For example, a single action on the river makes the whole
            // tab non-default.
            this.IsDefault =
                PreflopOptions.ActionRows.All(x => x.Actions.Count == 0) &&
                PreflopOptions.StreetDetails.IsDefault &&
                FlopOptions.ActionRows.All(x => x.Actions.Count == 0) &&
                FlopOptions.StreetDetails.IsDefault &&
                TurnOptions.ActionRows.All(x => x.Actions.Count == 0) &&
                TurnOptions.StreetDetails.IsDefault &&
                RiverOptions.ActionRows.All(x => x.Actions.Count == 0) &&
                RiverOptions.StreetDetails.IsDefault;
        }


        #region event functions
        /// <summary>
        /// Event SelectedActionRowChanged in <see cref="ActionRowsActionsViewModel"/> .
        /// </summary>
        /// <param name="actionRow">Selected row.</param>
        private void OnSelectedActionRowChanged(ActionRowViewModel actionRow)
        {
            // Events from rows outside this tab are ignored, so selection in one tab never changes
            // another.
            if (this.Contains(actionRow))
                this.SelectActionRow(actionRow);
        }

        /// <summary>
        /// Event SelectedActionChanged in <see cref="ActionRowsActionsViewModel"/> .
        /// </summary>
        /// <param name="action">Selected action.</param>
        private void OnSelectedActionChanged(ActionInFilterViewModel action)
        {
            if (this.Contains(action))
                this.SelectAction(action);
        }

        /// <summary>
        /// Called when an action is removed; clears the selection if it was the selected action.
        /// </summary>
        /// <param name="action">Removed action.</param>
        private void OnRowActionRemoved(ActionInFilterViewModel action)
        {
            // Only the reference is cleared; the removed action's own IsSelected flag is left as
            // it is.
            if (this.SelectedAction == action)
                this.SelectedAction = null;
        }

        /// <summary>
        /// Called when an action row is removed; clears the selection if it was the selected row.
        /// </summary>
        /// <param name="actionRow">Removed row.</param>
        private void OnActionRowRemoved(ActionRowViewModel actionRow)
        {
            if (this.SelectedActionRow == actionRow)
                this.SelectedActionRow = null;
        }

        /// <summary>
        /// Adding or removing rows and actions can change whether every row is empty, so the
        /// default state is recalculated.
        /// </summary>
        private void OnActionRowsChanged(ActionRowViewModel s)
        {
            this.OnStreetsChange();
        }

        private void OnRowActionAdded(ActionInFilterViewModel s)
        {
            this.OnStreetsChange();
        }

        private void OnRowActionRemoved2(ActionInFilterViewModel s)
        {
            this.OnStreetsChange();
        }
        #endregion
    }
}
