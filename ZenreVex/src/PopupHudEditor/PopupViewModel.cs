/*
 * View model for a popup made of stat page tabs. SetModel builds one StatPageViewModel per model
 * page and copies the background and tab settings in, and GetModel writes them back into a Popup.
 * Tab add, remove, paste and mass clone all go through InsertStatPage or RemoveStatPage. These
 * push the inverse operation onto TabsUndoRedoManager and subscribe to or unsubscribe from each
 * page's Selected and Unselected events, so SelectedStatPage follows whichever page reports
 * selection. IsTabsBottom, IsTabsVertical and TabsPlacement keep each other in step.
 * TabsUndoRedoManager and BackgroundColorPicker are not assigned here and must be set before
 * SetModel or the tab commands use them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;
using Buffer = ZenreVex.Common.Buffer;

namespace ZenreVex.PopupHudEditor
{
    public partial class PopupViewModel : ViewModelBase<Popup>, IParent, IMultipleFiltersContainer, IMassCloneable
    {
	    /// <summary>
	    /// While true, a change of SelectedStatPage skips the garbage collection call, so loading a
	    /// model does not trigger it.
	    /// </summary>
	    private bool IsInitializing = false;

	    public bool IsRootPopup { get; set; }

		public override void SetModel(Popup model)
        {
	        IsInitializing = true;

	        // StatPages is replaced as a whole rather than filled through InsertStatPage, so no
	        // undo entries are pushed and the page events are not subscribed here; each page gets
	        // its own UndoRedoManager.
	        StatPages = model.StatPages.ToObservableCollection(x => new StatPageViewModel(x, new UndoRedoManager(), this));
            // Null when the model has no pages.
            SelectedStatPage = StatPages.FirstOrDefault();

            Background = model.Background;
            // BackgroundColorPicker is dereferenced without a check, so it must already exist.
            BackgroundColorPicker.SelectedColor = model.Background;

            IsSmallerTabs = model.IsSmallerTabsSize;

	        // TabsPlacement is not copied but derived by these setters: BottomLeft sets the bottom
	        // flag, LeftTop sets the vertical flag, and with both flags false any other value
	        // becomes TopLeft.
	        IsTabsBottom = model.TabsPlacement == PopupTabsPlacement.BottomLeft;
	        IsTabsVertical = model.TabsPlacement == PopupTabsPlacement.LeftTop;

	        IsInitializing = false;
        }

        public override Popup GetModel(Popup model)
        {
            // Fills the passed instance and returns that same object.
            model.StatPages = StatPages.Select(x => x.GetModel()).ToList();
            model.Background = Background;
            model.IsSmallerTabsSize = IsSmallerTabs;
            model.TabsPlacement = TabsPlacement;

            return model;
        }

		private ObservableCollection<StatPageViewModel> statPages;
        public ObservableCollection<StatPageViewModel> StatPages
        {
	        get { return statPages; }
	        set
	        {
				statPages = value;
		        RaisePropertyChanged(nameof(StatPages));
	        }
        }

        public StatPageViewModel FirstStatPage
        {
	        get
	        {
				return StatPages.FirstOrDefault();
	        }
        }

        private StatPageViewModel selectedStatPage;

        public StatPageViewModel SelectedStatPage
        {
            get => selectedStatPage;
            set
            {
	            // Computed before the field changes, so only a real switch to a different page
	            // outside SetModel triggers the collection below.
	            bool isChanged = !IsInitializing && value != selectedStatPage;

	            selectedStatPage = value;

	            // The page's own flag is set only when it isn't already, which keeps the property
	            // and the page in agreement.
	            if (value != null && !value.IsSelected)
	                value.IsSelected = true;

	            RaisePropertyChanged(nameof(SelectedStatPage));

                if (isChanged)
                {
                    GCHelper.CollectAndLog();
                }
            }
        }

        private PopupTabsPlacement tabsPlacement;
        public PopupTabsPlacement TabsPlacement
        {
	        get => tabsPlacement;
	        set
	        {
				tabsPlacement = value;
		        RaisePropertyChanged(nameof(TabsPlacement));
	        }
        }

		private bool isSmallerTabs;
        public bool IsSmallerTabs
        {
	        get => isSmallerTabs;
	        set
	        {
				isSmallerTabs = value;
		        RaisePropertyChanged(nameof(IsSmallerTabs));
	        }
        }

        /// <summary>
        /// Public field not assigned in this file; InsertStatPage, RemoveStatPage and the undo/redo
        /// commands all dereference it.
        /// </summary>
        public UndoRedoManager TabsUndoRedoManager;

        private string background;
        public string Background
        {
	        get => background;
	        set
	        {
				background = value;
		        RaisePropertyChanged(nameof(Background));
	        }
        }

        private ColorPickerViewModel backgroundColorPicker;
        public ColorPickerViewModel BackgroundColorPicker
        {
	        get => backgroundColorPicker;
	        set
	        {
				backgroundColorPicker = value;
		        RaisePropertyChanged(nameof(BackgroundColorPicker));
	        }
        }

	    private bool isTabsVertical;
	    public bool IsTabsVertical
	    {
		    get => isTabsVertical;
		    set
		    {
			    // The field is stored before touching IsTabsBottom, so that setter sees vertical
			    // as on and leaves TabsPlacement alone.
			    isTabsVertical = value;

			    if(value)
			    {
				    IsTabsBottom = false;
				    TabsPlacement = PopupTabsPlacement.LeftTop;
				}

			    // Turning vertical off only falls back to TopLeft when tabs are not at the bottom,
			    // so a BottomLeft placement survives.
			    if (!value && !IsTabsBottom)
				    TabsPlacement = PopupTabsPlacement.TopLeft;

			    RaisePropertyChanged(nameof(IsTabsVertical));
		    }
	    }

	    private bool isTabsBottom;
	    public bool IsTabsBottom
	    {
		    get => isTabsBottom;
		    set
		    {
			    // Mirrors IsTabsVertical: the field is written first so the nested IsTabsVertical
			    // = false does not reset the placement to TopLeft.
			    isTabsBottom = value;

			    if(value)
			    {
				    IsTabsVertical = false;
				    TabsPlacement = PopupTabsPlacement.BottomLeft;
			    }

			    if (!value && !IsTabsVertical)
				    TabsPlacement = PopupTabsPlacement.TopLeft;

			    RaisePropertyChanged(nameof(IsTabsBottom));
		    }
	    }

		public ICommand AddNewTabCommand { get; set; }
		public RelayCommand<StatPageViewModel> RemoveTabCommand { get; set; }

	    private RelayCommand<StatPageViewModel> pasteCommand;
		public RelayCommand<StatPageViewModel> PasteCommand
		{
			get { return pasteCommand; }
			set
			{
				pasteCommand = value;
			}
		}

		/// <summary>
		/// A new command is built on every read. It can run only when the page has filter ids, and
		/// zero ids and duplicates are removed before the dialog. A null dialog result leaves
		/// everything unchanged; otherwise a page with the same title receives a mass clone of each
		/// item and is appended through AddStatPage, so the append is undoable.
		/// </summary>
		public RelayCommand<StatPageViewModel> MassClonePageCommand
		{
			get
			{
				return new RelayCommand<StatPageViewModel>(model =>
				{
					var filtersIds = model.GetFilterIds().NotEqual(0).Distinct().ToList();

					MassCloneDialogResult dialogResult = Workflow.Get<IMassCloneDialogService>().ShowDialog(filtersIds);

					if (dialogResult != null)
					{
						var massCloneHelper = new MassCloneHelper();
						StatPageViewModel newStatPage = new StatPageViewModel(new StatPage {Title = model.Title}, new UndoRedoManager(), this) {IsSelected = true};
						model.StatPageItems.Select(x => x.MassClone(dialogResult, newStatPage, massCloneHelper)).Cast<StatPageItemViewModel>().ForEach(x => newStatPage.AddItem(x, true));
						AddStatPage((StatPageViewModel)newStatPage);
					}
				}, model => model != null && model.GetFilterIds().Any());
			}
		}

		public ICommand TabsUndoCommand
		{
			get
			{
				// Built on every read; CanExecute asks the manager whether any undo operation is
				// pending.
				return new RelayCommand(TabsUndoRedoManager.Undo, () => { return TabsUndoRedoManager.HasUndoOperations; });
			}
		}

		public ICommand TabsRedoCommand
		{
			get
			{
				return new RelayCommand(TabsUndoRedoManager.Redo, () => { return TabsUndoRedoManager.HasRedoOperations; });
			}
		}

        /// <summary>
        /// Disabled when the requested placement is already current.
        /// </summary>
        public RelayCommand<PopupTabsPlacement> SwitchTabsPlacementCommand => new RelayCommand<PopupTabsPlacement>(SwitchTabsPlacementExecute, x => TabsPlacement != x);

        /// <summary>
        /// Assigns the add, remove and paste commands; until this runs they are null.
        /// </summary>
        private void CreateCommands()
        {
            AddNewTabCommand = new RelayCommand(AddTabExecute);
            RemoveTabCommand = new RelayCommand<StatPageViewModel>(RemoveTabExecute);
            PasteCommand = new RelayCommand<StatPageViewModel>(PasteItemExecute, CanPasteItemExecute);
        }

        public void SwitchTabsPlacementExecute(PopupTabsPlacement placement)
        {
            // The flag setters re-derive the same placement, e.g. TopLeft clears both flags and
            // they leave TopLeft.
            TabsPlacement = placement;
            IsTabsBottom = placement == PopupTabsPlacement.BottomLeft;
            IsTabsVertical = placement == PopupTabsPlacement.LeftTop;
        }

        private bool CanPasteItemExecute(StatPageViewModel item)
		{
			return Buffer.GetData<StatPageViewModel>() != null;
		}

		private void PasteItemExecute(StatPageViewModel item)
		{
			// The new page is built from Clone() of the buffered page's model, with a fresh undo
			// manager and this popup as parent.
			StatPageViewModel viewModel = new StatPageViewModel(Buffer.GetData<StatPageViewModel>().GetModel().Clone(), new UndoRedoManager(), this);

			// Pastes before the given page; null or a page not in the list appends at the end.
			int index = item != null ? StatPages.IndexOf(item) : StatPages.Count;

			if (index < 0)
				index = StatPages.Count;

			InsertStatPage(index, viewModel);
		}

		private void AddTabExecute()
		{
			using (new UndoTransaction(TabsUndoRedoManager, "AddNewTab"))
			{
				// The page starts unselected, so InsertStatPage does not select it.
				StatPageViewModel viewModel = new StatPageViewModel(new StatPage {Name = "New tab"}, new UndoRedoManager(), this);

				AddStatPage(viewModel);

				// Selected only after InsertStatPage has subscribed to the page's events, so
				// SelectedStatPage can follow it.
				viewModel.IsSelected = true;
			}
		}

		private void RemoveTabExecute(StatPageViewModel statPageViewModel)
		{
			using (new UndoTransaction(TabsUndoRedoManager, "RemoveTab"))
			{
				// The index is taken before removal. The page now at that index is selected, else
				// the previous one. For example, removing index 2 of 3 pages selects index 1, and
				// removing the only page selects nothing.
				int index = StatPages.IndexOf(statPageViewModel);
				if (index >= 0)
				{
					RemoveStatPage(statPageViewModel);

					if (StatPages.Count > index)
					{
						StatPages[index].IsSelected = true;
					}
					else if (index > 0)
					{
						StatPages[index - 1].IsSelected = true;
					}
				}
			}
		}

		public void AddStatPage(StatPageViewModel statPage)
		{
			InsertStatPage(StatPages.Count, statPage);
		}

		public void InsertStatPage(int index, StatPageViewModel statPage)
		{
			// The inverse is pushed before the change, so undo removes this same page instance.
			TabsUndoRedoManager.Push(new UndoRedoOperation<PopupViewModel>(x => x.RemoveStatPage(statPage)), this, nameof(InsertStatPage));

			StatPages.Insert(index, statPage);

			statPage.Selected += StatPageOnSelected;
			statPage.Unselected += StatPageOnUnselected;

			// A page that arrives already selected becomes the current page directly.
			if(statPage.IsSelected)
				SelectedStatPage = statPage;

			// Parent is set last, after the page is in the list and subscribed.
			statPage.Parent = this;
		}

		public void RemoveStatPage(StatPageViewModel statPage)
		{
			int index = StatPages.IndexOf(statPage);
			// The index is captured before removal so undo reinserts the page at its old position;
			// SelectedStatPage is not cleared here.
			TabsUndoRedoManager.Push(new UndoRedoOperation<PopupViewModel>(x => x.InsertStatPage(index, statPage)), this, nameof(RemoveStatPage));

			StatPages.Remove(statPage);

			statPage.Selected -= StatPageOnSelected;
			statPage.Unselected -= StatPageOnUnselected;
		}

		/// <summary>
		/// Returns left, top, right and bottom margins with the large side on the tabs. Smaller
		/// tabs only shrink TopLeft's top from 35 to 20; BottomLeft and any other placement get a
		/// bottom of 50.
		/// </summary>
		public Thickness GetNonWorkingAreaThickness()
        {
            if (IsSmallerTabs)
            {
                if (TabsPlacement == PopupTabsPlacement.TopLeft)
                    return new Thickness(2, 20, 2, 2);
                else if (TabsPlacement == PopupTabsPlacement.LeftTop)
                    return new Thickness(50, 2, 2, 2);

                return new Thickness(2, 2, 2, 50);
            }

            if (TabsPlacement == PopupTabsPlacement.TopLeft)
                return new Thickness(2, 35, 2, 2);
            else if (TabsPlacement == PopupTabsPlacement.LeftTop)
                return new Thickness(50, 2, 2, 2);

            return new Thickness(2, 2, 2, 50);
        }

        private void StatPageOnUnselected(StatPageViewModel viewModel)
        {
            // Any page reporting unselection clears the current page, whichever page it was.
            SelectedStatPage = null;
        }

        private void StatPageOnSelected(StatPageViewModel viewModel)
        {
            SelectedStatPage = viewModel;
        }

        #region IParent Members

        public IEnumerable<object> GetChildren()
        {
            return StatPages;
        }

        #endregion

        #region IMultipleFiltersContainer Members

        public IEnumerable<int> GetFilterIds()
        {
            return StatPages.SelectMany(x => x.GetFilterIds());
        }

        public IEnumerable<IFilterContainer> GetAllFilterContainers()
        {
            return StatPages.SelectMany(x => x.GetAllFilterContainers());
        }

        #endregion

        #region IMassCloneable Members

        public ViewModelBase MassClone(MassCloneDialogResult dialogResult, object parent, MassCloneHelper massCloneHelper)
        {
			// Only the pages are cloned into the new popup, each through AddStatPage with the new
			// popup as parent.
			PopupViewModel newPopup = new PopupViewModel(new Popup(), parent);

			foreach(StatPageViewModel statPage in StatPages)
			{
				newPopup.AddStatPage((StatPageViewModel)statPage.MassClone(dialogResult, newPopup, massCloneHelper));
			}

			return newPopup;
		}

		#endregion

		private void SetBackgroundColor(string color)
        {
            Background = color;
        }
    }
}
