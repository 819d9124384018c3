/*
 * View model for one filter action row. It holds an observable list of ActionInFilterViewModel
 * children, filled from the ActionRow model by SetModel and written back by GetModel. InsertAction
 * and RemoveAction change that list. Each pushes the opposite operation onto the shared
 * UndoRedoManager, moves the selection and publishes an added or removed event. Every later change
 * to the list tells the parent StreetFilterOptionsViewModel and refreshes IsActionsEmpty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Common;
using ZenreVex.Common;
using static Common.Workflow;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    public class ActionRowViewModel : ViewModelBase<ActionRow>, ISelectable
    {
        private readonly UndoRedoManager m_UndoRedoManager;

        /// <summary>
        /// Set only while SetModel replays the model's actions. InsertAction checks it so that
        /// actions added during loading are not auto-selected.
        /// </summary>
        private bool m_InApplyState;

        private ObservableCollection<ActionInFilterViewModel> m_Actions;
        private bool m_IsSelected;
        /// <summary>
        /// The IsActionsEmpty getter reads Actions.Count instead, so this field only keeps the last
        /// value passed to the setter.
        /// </summary>
        private bool m_IsActionsEmpty;
        private bool m_IsFirstInList;
        private RelayCommand<FilterActionTypes> m_AddNewActionCommand;
        private RelayCommand<ActionInFilterViewModel> m_RemoveActionCommand;

        public ActionRowViewModel(ActionRow model, UndoRedoManager undoRedoManager, object parent)
        {
            m_UndoRedoManager = undoRedoManager;
            Model = model;
            Parent = parent;
            m_Actions = new ObservableCollection<ActionInFilterViewModel>();
            SetModel(model);
            // Subscribed after SetModel, so the inserts made while loading do not notify the
            // parent row or raise IsActionsEmpty.
            m_Actions.CollectionChanged += OnActionsCollectionChanged;
            m_AddNewActionCommand = new RelayCommand<FilterActionTypes>(AddNewActionHandler);
            m_RemoveActionCommand = new RelayCommand<ActionInFilterViewModel>(RemoveAction);
        }

        /// <inheritdoc />
        public override void SetModel(ActionRow model)
        {
            m_InApplyState = true;
            // pushUndo is false, so loading the model records no undo steps.
            model.Actions.ForEach(x => AddAction(new ActionInFilterViewModel(x, true, this), false));
            m_InApplyState = false;
        }

        /// <inheritdoc />
        public override ActionRow GetModel(ActionRow model)
        {
            // Replaces model.Actions with a new list in display order, built from each child's
            // GetModel, and returns the same model instance.
            model.Actions = Actions.Select(x => x.GetModel()).ToList();
            return model;
        }

        public ObservableCollection<ActionInFilterViewModel> Actions
        {
            get => m_Actions;

            set
            {
                m_Actions = value;
                RaisePropertyChanged("Actions");
            }
        }

        public bool IsSelected
        {
            get => m_IsSelected;

            set
            {
                // PropertyChanged is raised on every set, but the selected/unselected events are
                // published only when the value actually flips.
                bool isStateChanged = m_IsSelected != value;
                m_IsSelected = value;
                RaisePropertyChanged("IsSelected");
                if (isStateChanged)
                {
                    if (value) EventAggregator.GetEvent<ActionRowSelected>().Publish(this);
                    else EventAggregator.GetEvent<ActionRowUnselected>().Publish(this);
                }
            }
        }

        public bool IsActionsEmpty
        {
            get => Actions.Count == 0;
            set
            {
                m_IsActionsEmpty = value;
                RaisePropertyChanged("IsActionsEmpty");
            }
        }

        public bool IsDefault
        {
            get => IsActionsEmpty;
        }

        public bool IsFirstInList
        {
            get => m_IsFirstInList;

            set
            {
                m_IsFirstInList = value;
                RaisePropertyChanged("IsFirstInList");
            }
        }

        public RelayCommand<FilterActionTypes> AddNewActionCommand
        {
            get => m_AddNewActionCommand;
            set => m_AddNewActionCommand = value;
        }

        public RelayCommand<ActionInFilterViewModel> RemoveActionCommand
        {
            get => m_RemoveActionCommand;
            set => m_RemoveActionCommand = value;
        }

        /// <summary>
        /// Appends by inserting at the current count. With 3 actions, the new one goes to index 3.
        /// </summary>
        public void AddAction(ActionInFilterViewModel action, bool pushUndo = true)
        {
            InsertAction(Actions.Count, action, pushUndo);
        }

        public void InsertAction(int index, ActionInFilterViewModel action, bool pushUndo = true)
        {
            using (UndoTransaction undoTransaction = new UndoTransaction(m_UndoRedoManager, "InsertActoin"))
            {
                if (!pushUndo)
                {
                    Actions.Insert(index, action);
                }
                else
                {
                    // The inverse of an insert is RemoveAction on this same instance. It is pushed
                    // before the list changes.
                    UndoRedoOperation<ActionRowViewModel> undo = new UndoRedoOperation<ActionRowViewModel>(x => x.RemoveAction(action));
                    m_UndoRedoManager.Push(undo, this);
                
                    Actions.Insert(index, action);
                }

                // A newly added action becomes selected unless the model is being loaded or it is
                // already selected.
                if (!m_InApplyState && !action.IsSelected)
                {
                    action.IsSelected = true;
                }

                EventAggregator.GetEvent<ActionAdded>().Publish(action);
            }
        }

        public void RemoveAction(ActionInFilterViewModel action)
        {
            using (UndoTransaction undoTransaction = new UndoTransaction(m_UndoRedoManager, "RemoveActoin"))
            {
                // The position is captured before removal so that the undo step can put the action
                // back at the same index.
                int index = Actions.IndexOf(action);
                action.IsSelected = false;

                // Undo calls InsertAction with pushUndo left true, so undoing a removal in turn
                // pushes a RemoveAction operation.
                UndoRedoOperation<ActionRowViewModel> undo =
                    new UndoRedoOperation<ActionRowViewModel>(x => x.InsertAction(index, action));
                m_UndoRedoManager.Push(undo, this);

                Actions.Remove(action);
                // Selection moves to the item that slid into the freed slot, or else to the new
                // last item. Removing index 1 of 3 selects the former index 2. Removing index 2 of
                // 3 selects index 1. Removing the only action selects nothing.
                if (Actions.Count > index) Actions[index].IsSelected = true;
                else if (Actions.Count > 0) Actions.Last().IsSelected = true;

                EventAggregator.GetEvent<ActionRemoved>().Publish(action);
            }
        }

        private void AddNewActionHandler(FilterActionTypes type)
        {
            // Builds a fresh model action from the picked type and adds it with undo recorded.
            AddAction(new ActionInFilterViewModel(
                new ActionInFilter(FilterActionTypesHelper.GetActionType(type),
                    FilterActionTypesHelper.IsPlayersAction(type)), true, this));
        }

        private void OnActionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // The parent is found through the view-model tree on each change. Assigning
            // IsActionsEmpty then raises its change notification for bindings.
            ViewModelTreeHelper.FindParent<StreetFilterOptionsViewModel>(this).OnChildRowItemsChanged(this);
            IsActionsEmpty = Actions.Count == 0;
        }
    }
}
