/*
 * Edits a MassCloneDialogResult for the mass clone dialog. SetModel copies the result into
 * change-notifying properties, wrapping the positions and the stack range in their own view
 * models. GetModel writes those properties back into the given result. IDataErrorInfo reports the
 * same naming check that GetNewFilterName relies on, so a result that passes validation does not
 * hit its naming exception. Two commands let the user build a custom filter in the filter editor
 * or clear it.
 */
using ZenreVex.Common;
using ZenreVex.Model;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace ZenreVex.PopupHudEditor
{
	public class MassCloneDialogViewModel : global::Common.ViewModelBase<MassCloneDialogResult>, IDataErrorInfo
	{
		/// <summary>
		/// List passed in by the caller; neither SetModel nor GetModel reads or writes it.
		/// </summary>
		private List<int> _filtersToClone;

		private bool _cloneByParameters;

		private PositionsDialogViewModel _playerPosition;

		private PositionsDialogViewModel _villainPosition;

		private RangeViewModel _effStackRange;

		private bool _isStacksizeBB;

		private bool _isStacksizeM;

		private bool _isStacksizeAmongVpiped;

		private bool _applyDisplayConditions;

		private bool _cloneByCustomFilter;

		private Filter _customFilter;

		private string _suffix;

		private string _prefix;

		private string _substringToReplace;

		private string _replaceStringValue;

		private ICommand _createCustomFilterCommand;

		private ICommand _removeCustomFilterCommand;

		public List<int> FiltersToClone
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _filtersToClone;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_filtersToClone = value;
			}
		}

		/// <summary>
		/// Clone by parameters is turned on through the field, so no change notice is raised. The
		/// remove command is enabled only while a custom filter is set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MassCloneDialogViewModel(List<int> filtersToClone, MassCloneDialogResult initialDialogResult)
			: base(initialDialogResult, true, null)
		{
			_cloneByParameters = true;
			FiltersToClone = filtersToClone;
			CreateCustomFilterCommand = new global::Common.RelayCommand(CreateCustomFilterCommandExecute);
			RemoveCustomFilterCommand = new global::Common.RelayCommand(RemoveCustomFilterCommandExecute, CanRemoveCustomFilter);
		}

		/// <summary>
		/// Positions and the stack range get fresh wrapper view models on each call. They exist
		/// only after SetModel has run, and GetModel dereferences them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetModel(MassCloneDialogResult model)
		{
			CloneByParameters = model.CloneByParameters;
			PlayerPosition = new PositionsDialogViewModel(model.PlayerPosition);
			VillainPosition = new PositionsDialogViewModel(model.VillainPosition);
			EffStackRange = new RangeViewModel(model.EffStackOnFirstActionRange, null, null);
			IsStacksizeInBB = model.IsStacksizeInBB;
			// The M flag is kept as the complement of the bb flag, but GetModel saves only
			// IsStacksizeInBB.
			IsStacksizeInM = !model.IsStacksizeInBB;
			IsStacksizeAmongVpiped = model.IsEffStackAmongVpiped;
			ApplyDisplayConditions = model.ApplyDisplayConditions;
			CloneByCustomFilter = model.CloneByCustomFilter;
			CustomFilter = model.CustomFilter;
			Suffix = model.Suffix;
			Prefix = model.Prefix;
			SubstringToReplace = model.SubstringToReplace;
			ReplaceStringValue = model.ReplaceStringValue;
		}

		/// <summary>
		/// Fills and returns the same instance it is given; FiltersToClone is not part of the
		/// result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override MassCloneDialogResult GetModel(MassCloneDialogResult model)
		{
			model.CloneByParameters = CloneByParameters;
			model.PlayerPosition = PlayerPosition.GetModel();
			model.VillainPosition = VillainPosition.GetModel();
			model.EffStackOnFirstActionRange = EffStackRange.GetModel();
			model.IsStacksizeInBB = IsStacksizeInBB;
			model.IsEffStackAmongVpiped = IsStacksizeAmongVpiped;
			model.ApplyDisplayConditions = ApplyDisplayConditions;
			model.CloneByCustomFilter = CloneByCustomFilter;
			model.CustomFilter = CustomFilter;
			model.Prefix = Prefix;
			model.Suffix = Suffix;
			model.SubstringToReplace = SubstringToReplace;
			model.ReplaceStringValue = ReplaceStringValue;
			return model;
		}

		public bool CloneByParameters
		{
			get
			{
				return _cloneByParameters;
			}
			set
			{
				_cloneByParameters = value;
				RaisePropertyChanged("CloneByParameters");
			}
		}

		public PositionsDialogViewModel PlayerPosition
		{
			get
			{
				return _playerPosition;
			}
			set
			{
				_playerPosition = value;
				RaisePropertyChanged("PlayerPosition");
			}
		}

		public PositionsDialogViewModel VillainPosition
		{
			get
			{
				return _villainPosition;
			}
			set
			{
				_villainPosition = value;
				RaisePropertyChanged("VillainPosition");
			}
		}

		public RangeViewModel EffStackRange
		{
			get
			{
				return _effStackRange;
			}
			set
			{
				_effStackRange = value;
				RaisePropertyChanged("EffStackRange");
			}
		}

		public bool IsStacksizeInBB
		{
			get
			{
				return _isStacksizeBB;
			}
			set
			{
				_isStacksizeBB = value;
				RaisePropertyChanged("IsStacksizeInBB");
			}
		}

		public bool IsStacksizeInM
		{
			get
			{
				return _isStacksizeM;
			}
			set
			{
				_isStacksizeM = value;
				RaisePropertyChanged("IsStacksizeInM");
			}
		}

		public bool IsStacksizeAmongVpiped
		{
			get
			{
				return _isStacksizeAmongVpiped;
			}
			set
			{
				_isStacksizeAmongVpiped = value;
				RaisePropertyChanged("IsStacksizeAmongVpiped");
			}
		}

		public bool ApplyDisplayConditions
		{
			get
			{
				return _applyDisplayConditions;
			}
			set
			{
				_applyDisplayConditions = value;
				RaisePropertyChanged("ApplyDisplayConditions");
			}
		}

		/// <summary>
		/// Nothing here keeps this flag and CloneByParameters exclusive. GetNewFilterName prefers
		/// the custom filter when both are true.
		/// </summary>
		public bool CloneByCustomFilter
		{
			get
			{
				return _cloneByCustomFilter;
			}
			set
			{
				_cloneByCustomFilter = value;
				RaisePropertyChanged("CloneByCustomFilter");
			}
		}

		public Filter CustomFilter
		{
			get
			{
				return _customFilter;
			}
			set
			{
				_customFilter = value;
				RaisePropertyChanged("CustomFilter");
			}
		}

		public string Suffix
		{
			get
			{
				return _suffix;
			}
			set
			{
				_suffix = value;
				RaisePropertyChanged("Suffix");
			}
		}

		public string Prefix
		{
			get
			{
				return _prefix;
			}
			set
			{
				_prefix = value;
				RaisePropertyChanged("Prefix");
			}
		}

		public string SubstringToReplace
		{
			get
			{
				return _substringToReplace;
			}
			set
			{
				_substringToReplace = value;
				RaisePropertyChanged("SubstringToReplace");
			}
		}

		public string ReplaceStringValue
		{
			get
			{
				return _replaceStringValue;
			}
			set
			{
				_replaceStringValue = value;
				RaisePropertyChanged("ReplaceStringValue");
			}
		}

		/// <summary>
		/// The column name is ignored, so every bound field shows the same message.
		/// </summary>
		public string this[string columnName]
		{
			get
			{
				return Validate();
			}
		}

		public string Error
		{
			// Returns the same text as the indexer, or null when the input is valid.
			get
			{
				return Validate();
			}
		}

		public ICommand CreateCustomFilterCommand
		{
			get
			{
				return _createCustomFilterCommand;
			}
			set
			{
				_createCustomFilterCommand = value;
			}
		}

		public ICommand RemoveCustomFilterCommand
		{
			get
			{
				return _removeCustomFilterCommand;
			}
			set
			{
				_removeCustomFilterCommand = value;
			}
		}

		/// <summary>
		/// Only custom filter mode is checked. The naming test matches the result's AddPrefix,
		/// AddSuffix and ReplaceString rules and runs before the filter check. So with no naming
		/// rule and no filter, only the naming message is shown. Example: blank prefix and suffix,
		/// with SubstringToReplace "a" and a blank replacement, fail with the wrong naming rules
		/// message.
		/// </summary>
		private string Validate()
		{
			if (!CloneByCustomFilter)
			{
				return null;
			}
			if (string.IsNullOrWhiteSpace(Prefix) && string.IsNullOrWhiteSpace(Suffix) && (string.IsNullOrWhiteSpace(SubstringToReplace) || string.IsNullOrWhiteSpace(ReplaceStringValue)))
			{
				return Properties.PopupHudEditor.WrongNamingRules;
			}
			if (CustomFilter == null)
			{
				return Properties.PopupHudEditor.SelectFilterTemplate;
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateCustomFilterCommandExecute()
		{
			// Opens the filter editor on a new empty Filter; a null result leaves the current
			// custom filter unchanged.
			Filter customFilter = global::Common.Workflow.Get<IMultiEntityEditorService<Filter>>().ShowEditorDialog(new Filter());
			if (customFilter != null)
			{
				CustomFilter = customFilter;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveCustomFilterCommandExecute()
		{
			CustomFilter = null;
		}

		/// <summary>
		/// Enables RemoveCustomFilterCommand only while a filter is present.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanRemoveCustomFilter()
		{
			return CustomFilter != null;
		}
	}
}
