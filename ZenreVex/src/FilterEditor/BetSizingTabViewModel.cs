/*
 * Presents a filter's bet sizing options as a selectable tab. The full constructor stores the
 * undo/redo manager, model and parent, then calls SetModel. SetModel wraps the filter's options in
 * a BetSizingListViewModel and subscribes to changes in its item collection. IsDefault is
 * recomputed on each such change and is true while the list is empty. GetModel writes the list's
 * current options back onto the filter.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Common;
using ZenreVex.Model;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo;
using ZenreVex.Poker;

namespace ZenreVex.FilterEditor
{
	public class BetSizingTabViewModel : ViewModelBase<Filter>, IUndoRedoScope, ISelectable
	{
		#region Methods

		public BetSizingTabViewModel()
		{
		}

		public BetSizingTabViewModel(Filter model, UndoRedoManager undoRedoManager, object parent)
		{
			UndoRedoManager = undoRedoManager;
			Model = model;
			Parent = parent;
			// UndoRedoManager is assigned first because SetModel hands it to the list view model.
			SetModel(model);
		}


		#region SetModel
		public override void SetModel(Filter model)
		{
			BetSizingOptions = new ZenreVex.Config.BetSizingListViewModel(model.BetSizing.BetSizingOptions, UndoRedoManager);

			// Runs before the handler is attached, so IsDefault matches the initial item count
			// even if no collection event ever fires.
			this.UpdateDefaultOptionCheckbox();

			BetSizingOptions.Items.CollectionChanged += Items_CollectionChanged;
		}
		#endregion SetModel

		#region GetModel
		public override Filter GetModel(Filter model)
		{
			List<BetSizingOption> betSizingOptions = BetSizingOptions.GetModel();

			// Replaces the filter's option list with the one built by GetModel.
			model.BetSizing.BetSizingOptions = betSizingOptions;

			return model;
		}
		#endregion GetModel

		private void UpdateDefaultOptionCheckbox()
		{
			// IsDefault is assigned only when this value differs from it, so unchanged counts
			// raise no PropertyChanged.
			bool noOptions = BetSizingOptions.Items.Count == 0;

			if (IsDefault != noOptions)
			{
				IsDefault = noOptions;
			}
		}

		#endregion Methods

		#region Events

		private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.UpdateDefaultOptionCheckbox();
		}
		#endregion Events

		#region Properties
		#region UndoRedoManager
		UndoRedoManager undoRedoManager;
		public UndoRedoManager UndoRedoManager
		{
			get { return undoRedoManager; }
			set { undoRedoManager = value; }
		}
		#endregion

		#region BetSizingOptions
		ListViewModel<BetSizingOption, BetSizingOptionViewModel> betSizingOptions;
		public ListViewModel<BetSizingOption, BetSizingOptionViewModel> BetSizingOptions
		{
			get { return betSizingOptions; }
			set
			{
				betSizingOptions = value;
				RaisePropertyChanged("BetSizingOptions");
			}
		}
		#endregion

		#region IsDefault
		bool isDefault;
		public bool IsDefault
		{
			get { return isDefault; }
			set
			{
				isDefault = value;
				RaisePropertyChanged("IsDefault");
			}
		}
		#endregion

		#region IsSelected
		bool isSelected;
		public bool IsSelected
		{
			get { return isSelected; }
			set
			{
				// Selected fires only on a false-to-true change, and it fires before the
				// IsSelected notification.
				bool changed = isSelected != value;
				isSelected = value;
				if (changed && value)
				{
					Selected(this);
				}
				this.RaisePropertyChanged("IsSelected");
			}
		}
		#endregion
		#endregion

		#region IUndoRedoScope Members

		/// <summary>
		/// The empty delegate lets IsSelected invoke Selected without a null check.
		/// </summary>
		public event Action<BetSizingTabViewModel> Selected = delegate { };

		#endregion
	}
}
