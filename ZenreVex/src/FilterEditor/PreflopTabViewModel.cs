using System;
using System.Linq;
using Common;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
	/// <summary>
	/// The filter editor's preflop tab: the starting hands the filter's preflop range holds. It has
	/// no undo manager of its own.
	/// </summary>
	public class PreflopTabViewModel : ViewModelBase<Filter>
	{
		private bool _isSelected;

		public PreflopTabViewModel(Filter model, bool setModel, object parent)
			: base(model, setModel, parent)
		{
		}

		/// <summary>
		/// One flag per starting hand; null when the filter has no preflop range.
		/// </summary>
		public bool[] PreflopRange { get; set; }

		/// <summary>
		/// Fired when the tab becomes selected.
		/// </summary>
		public event Action<PreflopTabViewModel> Selected;

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				bool isChanged = _isSelected != value;
				_isSelected = value;
				if (isChanged && value)
					Selected?.Invoke(this);
				RaisePropertyChanged("IsSelected");
			}
		}

		public override void SetModel(Filter model)
		{
			PreflopRange = model.HandStregth.PreflopRange?.ToArray();
		}

		public override Filter GetModel(Filter model)
		{
			model.HandStregth.PreflopRange = PreflopRange;
			model.HandStregth.IsFullPreflopRange = PreflopRange != null && PreflopRange.All(x => x);
			return model;
		}
	}
}
