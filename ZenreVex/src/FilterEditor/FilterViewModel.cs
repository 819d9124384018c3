/*
 * Edits a Filter by splitting it into five tab view models, all built from the same model in
 * SetModel. GetModel writes each tab back into the given model in turn, then the name and diagram
 * flag. Tabs report selection through their Selected events into SelectedTab, and undo and redo
 * act only on that tab's own manager. Renames are written straight to the stored filter, while
 * Save writes the whole model and is disabled when editing is blocked.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
	public class FilterViewModel : ViewModelBase<Filter>
	{
		public UndoRedoManager UndoRedoManager;

		public FilterViewModel(Filter model)
			: base(model)
		{
			SaveCommandSetup();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetModel(Filter model)
		{
			Name = model.Name;
			// Each tab gets its own UndoRedoManager, so undo history is kept per tab rather than
			// shared. PreflopTab is given none.
			ActionTab = new FilterActionTabViewModel(model, new UndoRedoManager(), true, this);
			HandStrengthTab = new HandStrengthTabViewModel(model, new UndoRedoManager(), true, this);
			PreflopTab = new PreflopTabViewModel(model, true, null);
			BetSizing = new BetSizingTabViewModel(model, new UndoRedoManager(), null);
			Groups = new FilterGroupsTabViewModel(model, new UndoRedoManager(), null);
			// Every tab routes its selection here, so whichever tab was selected last becomes the
			// target of UndoExecute and RedoExecute.
			ActionTab.Selected += model1 => SelectedTab = model1;
			HandStrengthTab.Selected += model1 => SelectedTab = model1;
			PreflopTab.Selected += model1 => SelectedTab = model1;
			BetSizing.Selected += model1 => SelectedTab = model1;
			Groups.Selected += model1 => SelectedTab = model1;
			// Set after the handlers are attached, so the first tab's selection can reach
			// SelectedTab.
			ActionTab.IsSelected = true;
			BuildSecondDiagram = model.BuildSecondDiagram;

			// Blocked only for a locked filter that is either hidden in the editor or from an
			// unpurchased pack. A locked, purchased, visible filter stays editable, and an
			// unlocked one is never blocked.
			IsEditingBlocked = model.IsLocked && (model.IsHiddenInEditor || !LicenseProvider.IsPackPurchased(model.PackId));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Filter GetModel(Filter model)
		{
			// A null name stays null; otherwise surrounding spaces are removed before writing.
			model.Name = Name?.Trim();
			ActionTab.GetModel(model);
			HandStrengthTab.GetModel(model);
			PreflopTab.GetModel(model);
			BetSizing.GetModel(model);
			Groups.GetModel(model);
			model.BuildSecondDiagram = BuildSecondDiagram;
			return model;
		}

		private string name;

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Skipped while name is still null, as on the first assignment from SetModel, and
				// when the value is null or unchanged. A real rename re-reads the stored filter by
				// Model.Id and saves only its name, separately from SaveExecute. If no stored
				// filter is found, only the in-memory name changes.
				if (name != null && value != null && name != value)
				{
					Filter latestDblFilter = Workflow.Get<Repository<Filter>>().GetById(Model.Id);
					if (latestDblFilter != null)
					{
						latestDblFilter.Name = value;
						latestDblFilter.SaveEntity();
					}
				}
				name = value;
				RaisePropertyChanged("Name");
			}
		}

		private bool isNameInEditMode;

		public bool IsNameInEditMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isNameInEditMode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isNameInEditMode = value;
				RaisePropertyChanged("IsNameInEditMode");
			}
		}

		private FilterActionTabViewModel actionTab;

		public FilterActionTabViewModel ActionTab
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return actionTab;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				actionTab = value;
				RaisePropertyChanged("ActionTab");
			}
		}

		private HandStrengthTabViewModel handStrengthTab;

		public HandStrengthTabViewModel HandStrengthTab
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return handStrengthTab;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				handStrengthTab = value;
				RaisePropertyChanged("HandStrengthTab");
			}
		}

		private PreflopTabViewModel preflopTab;

		public PreflopTabViewModel PreflopTab
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return preflopTab;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				preflopTab = value;
				RaisePropertyChanged("PreflopTab");
			}
		}

		private BetSizingTabViewModel betSizing;

		public BetSizingTabViewModel BetSizing
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return betSizing;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				betSizing = value;
				RaisePropertyChanged("BetSizing");
			}
		}

		private FilterGroupsTabViewModel groups;

		public FilterGroupsTabViewModel Groups
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return groups;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				groups = value;
				RaisePropertyChanged("Groups");
			}
		}

		private bool isActionDetailsCollapsed;

		public bool IsActionDetailsCollapsed
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isActionDetailsCollapsed;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isActionDetailsCollapsed = value;
				RaisePropertyChanged("IsActionDetailsCollapsed");
			}
		}

		private object selectedTab;

		public object SelectedTab
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return selectedTab;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				selectedTab = value;
				RaisePropertyChanged("SelectedTab");
			}
		}

		private bool buildSecondDiagram;

		public bool BuildSecondDiagram
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return buildSecondDiagram;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				buildSecondDiagram = value;
				RaisePropertyChanged("BuildSecondDiagram");
			}
		}

		private bool isSelected;

		public bool IsSelected
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isSelected;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isSelected = value;
				RaisePropertyChanged("IsSelected");
			}
		}

		private bool isEditingBlocked;

		public bool IsEditingBlocked
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isEditingBlocked;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isEditingBlocked = value;
				RaisePropertyChanged("IsEditingBlocked");
			}
		}

		#region Actions

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UndoExecute()
		{
			// Does nothing when the selected tab has no undo scope or nothing to undo.
			if (SelectedTab is IUndoRedoScope && SelectedTab.Cast<IUndoRedoScope>().UndoRedoManager.HasUndoOperations)
			{
				SelectedTab.Cast<IUndoRedoScope>().UndoRedoManager.Undo();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RedoExecute()
		{
			if (SelectedTab is IUndoRedoScope && SelectedTab.Cast<IUndoRedoScope>().UndoRedoManager.HasRedoOperations)
			{
				SelectedTab.Cast<IUndoRedoScope>().UndoRedoManager.Redo();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SaveCommandSetup()
		{
			// A filter blocked from editing by its pack's lock can't be saved.
			SaveCommand = new RelayCommand(SaveExecute, () => !IsEditingBlocked);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SaveExecute()
		{
			// Uses the base class's parameterless GetModel and saves the result.
			GetModel().SaveEntity();
		}

		private ICommand saveCommand;

		public ICommand SaveCommand
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return saveCommand;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				saveCommand = value;
			}
		}

		private ICommand cloneCommand;

		public ICommand CloneCommand
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return cloneCommand;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				cloneCommand = value;
			}
		}

		public ICommand RenameCommand
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Returns a new command on every read.
				return new RelayCommand(RenameExecute);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RenameExecute()
		{
			// Only switches the view into edit mode; the rename itself arrives later through the
			// Name setter.
			IsNameInEditMode = true;
		}
		#endregion
	}
}
