/*
 * Edit-state view model for a report hand-data filter. SetModel copies a ReportHandDataFilter into
 * bindable properties and child view models (ranges, preflop range grid, action filter, position
 * pickers); GetModel writes them back. The class is passed as the range observer to each
 * RangeViewModel it creates, and OnRangeChanged rebuilds the whole filter and pushes it to the
 * FilterChanged event and the optional observer. SetModel must run before GetModel or
 * OnRangeChanged, because the child view models stay null until then and GetModel dereferences
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.FilterEditor;
using ZenreVex.PopupHudEditor;
using ZenreVex.Poker;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
	public class ReportHandDataFilterViewModel : ViewModelBase<ReportHandDataFilter>, IRangeChangedObserver
	{
		public event Action<ReportHandDataFilter> FilterChanged;

		/// <summary>
		/// Optional listener; may be null, so every call through it is null-guarded.
		/// </summary>
		private readonly IReportHandDataFilterChangedObserver observer;

		/// <summary>
		/// True only while SetModel is copying a model in; OnActionFilterCanExecuteChanged reads it
		/// to stay silent during loading.
		/// </summary>
		private bool setting;

		/// <summary>
		/// setModel and parent go straight to the base class; this constructor creates none of the
		/// child view models itself.
		/// </summary>
		public ReportHandDataFilterViewModel(ReportHandDataFilter model, IReportHandDataFilterChangedObserver observer, bool setModel, object parent)
			: base(model, setModel, parent)
		{
			this.observer = observer;
		}

		#region Properties

		/// <summary>
		/// Builds a new list on every read: -5 to -1 and 1 to 5, with zero left out.
		/// </summary>
		public List<int> AvailableDistancesToFish
		{
			get { return new List<int> { -5, -4, -3, -2, -1, 1, 2, 3, 4, 5 }; }
		}

		private List<Rooms?> availableRooms;
		public List<Rooms?> AvailableRooms
		{
			get { return availableRooms; }
			set { availableRooms = value; }
		}

		private Rooms? room;
		public Rooms? Room
		{
			get { return room; }
			set
			{
				room = value;
				RaisePropertyChanged("Room");
			}
		}

		private RangeViewModel fishCount;
		public RangeViewModel FishCount
		{
			get { return fishCount; }
			set
			{
				fishCount = value;
				RaisePropertyChanged("FishCount");
			}
		}

		private RangeViewModel bbAmount;
		public RangeViewModel BbAmount
		{
			get { return bbAmount; }
			set
			{
				bbAmount = value;
				RaisePropertyChanged("BbAmount");
			}
		}

		private bool isZoom;
		public bool IsZoom
		{
			get { return isZoom; }
			set
			{
				isZoom = value;
				RaisePropertyChanged("IsZoom");
			}
		}

		private bool isCap;
		public bool IsCap
		{
			get { return isCap; }
			set
			{
				isCap = value;
				RaisePropertyChanged("IsCap");
			}
		}

		private bool isLimit;
		public bool IsLimit
		{
			get { return isLimit; }
			set
			{
				isLimit = value;
				RaisePropertyChanged("IsLimit");
			}
		}

		private bool isPotLimit;
		public bool IsPotLimit
		{
			get { return isPotLimit; }
			set
			{
				isPotLimit = value;
				RaisePropertyChanged("IsPotLimit");
			}
		}

		private bool isNoLimit;
		public bool IsNoLimit
		{
			get { return isNoLimit; }
			set
			{
				isNoLimit = value;
				RaisePropertyChanged("IsNoLimit");
			}
		}

		private RangeViewModel playersInHand;
		public RangeViewModel PlayersInHand
		{
			get { return playersInHand; }
			set
			{
				playersInHand = value;
				RaisePropertyChanged("PlayersInHand");
			}
		}

		private RangeViewModel tableSize;
		public RangeViewModel TableSize
		{
			get { return tableSize; }
			set
			{
				tableSize = value;
				RaisePropertyChanged("TableSize");
			}
		}

		private RangeViewModel initialStacksize;
		public RangeViewModel InitialStacksize
		{
			get { return initialStacksize; }
			set
			{
				initialStacksize = value;
				RaisePropertyChanged("InitialStacksize");
			}
		}

		private bool? wentToShowdown;
		public bool? WentToShowdown
		{
			get { return wentToShowdown; }
			set
			{
				wentToShowdown = value;
				RaisePropertyChanged("WentToShowdown");
			}
		}

		private int? distanceToFish;
		public int? DistanceToFish
		{
			get { return distanceToFish; }
			set
			{
				distanceToFish = value;
				RaisePropertyChanged("DistanceToFish");
			}
		}

		private RangeViewModel fishVpip;
		public RangeViewModel FishVpip
		{
			get { return fishVpip; }
			set
			{
				fishVpip = value;
				RaisePropertyChanged("FishVpip");
			}
		}

		private RangeViewModel currentSessionLengthMinutes;
		public RangeViewModel CurrentSessionLengthMinutes
		{
			get { return currentSessionLengthMinutes; }
			set
			{
				currentSessionLengthMinutes = value;
				RaisePropertyChanged("CurrentSessionLengthMinutes");
			}
		}

		private PreflopRangeDialogViewModel preflopRange;
		public PreflopRangeDialogViewModel PreflopRange
		{
			get { return preflopRange; }
			set
			{
				preflopRange = value;
				RaisePropertyChanged("PreflopRange");
			}
		}

		private bool wonHand;
		public bool WonHand
		{
			get { return wonHand; }
			set
			{
				wonHand = value;
				RaisePropertyChanged("WonHand");
			}
		}

		private bool someonePostedBlindsOutOfQueue;
		public bool SomeonePostedBlindsOutOfQueue
		{
			get { return someonePostedBlindsOutOfQueue; }
			set
			{
				someonePostedBlindsOutOfQueue = value;
				RaisePropertyChanged("SomeonePostedBlindsOutOfQueue");
			}
		}

		private ReportHandDataActionFilterViewModel actionFilter;
		public ReportHandDataActionFilterViewModel ActionFilter
		{
			get { return actionFilter; }
			set
			{
				actionFilter = value;
				RaisePropertyChanged("ActionFilter");
			}
		}

		private PositionsDialogViewModel positions;
		public PositionsDialogViewModel Positions
		{
			get { return positions; }
			set
			{
				positions = value;
				RaisePropertyChanged("Positions");
			}
		}

		private PositionsDialogViewModel positionsOfFirstRaiser;
		public PositionsDialogViewModel PositionsOfFirstRaiser
		{
			get { return positionsOfFirstRaiser; }
			set
			{
				positionsOfFirstRaiser = value;
				RaisePropertyChanged("PositionsOfFirstRaiser");
			}
		}

		private bool isInPositionFlop;
		public bool IsInPositionFlop
		{
			get { return isInPositionFlop; }
			set
			{
				isInPositionFlop = value;
				RaisePropertyChanged("IsInPositionFlop");
			}
		}

		private bool isOutOfPositionFlop;
		public bool IsOutOfPositionFlop
		{
			get { return isOutOfPositionFlop; }
			set
			{
				isOutOfPositionFlop = value;
				RaisePropertyChanged("IsOutOfPositionFlop");
			}
		}

		#endregion

		/// <summary>
		/// Replaces every child view model with a fresh instance instead of updating the old ones,
		/// so anything holding the previous instances no longer sees changes; each setter raises
		/// PropertyChanged so bindings pick up the new objects.
		/// </summary>
		public override void SetModel(ReportHandDataFilter model)
		{
			setting = true;

			Room = model.Room;
			IsZoom = model.IsZoom;
			IsCap = model.IsCap;
			IsLimit = model.IsLimit;
			IsPotLimit = model.IsPotLimit;
			IsNoLimit = model.IsNoLimit;
			WentToShowdown = model.WentToShowdown;

			// FishCount, PlayersInHand, TableSize and FishVpip turn off IsRightInfinityPossible;
			// BbAmount, InitialStacksize and CurrentSessionLengthMinutes leave it unchanged.
			FishCount = new RangeViewModel(model.FishCount, this, null) { IsRightInfinityPossible = false };
			// BbAmount alone also receives the BbAmount of ReportHandDataFilter.Default.
			BbAmount = new RangeViewModel(model.BbAmount, ReportHandDataFilter.Default.BbAmount, this, null);
			PlayersInHand = new RangeViewModel(model.PlayersInHand, this, null) { IsRightInfinityPossible = false };
			TableSize = new RangeViewModel(model.TableSize, this, null) { IsRightInfinityPossible = false };
			InitialStacksize = new RangeViewModel(model.InitialStacksize, this, null);

			WonHand = model.WonHand;

			DistanceToFish = model.DistanceToFish;
			// The model field is MaxFishVpip, but it is exposed here as FishVpip.
			FishVpip = new RangeViewModel(model.MaxFishVpip, this, null) { IsRightInfinityPossible = false };
			CurrentSessionLengthMinutes = new RangeViewModel(model.CurrentSessionLengthMinutes, this, null);

			// A null preflop range becomes a 169-element all-false array so the dialog always has
			// a grid; GetModel turns an all-false grid back into null.
			PreflopRange = new PreflopRangeDialogViewModel(model.PreflopRange ?? new bool[169], null);
			SomeonePostedBlindsOutOfQueue = model.SomeonePostedBlindsOutOfQueue;
			ActionFilter = new ReportHandDataActionFilterViewModel(model.ActionFilter, true, null);

			Positions = new PositionsDialogViewModel(model.PlayerPositions);
			PositionsOfFirstRaiser = new PositionsDialogViewModel(model.PositionsOfFirstRaiser);

			IsInPositionFlop = model.IsInPositionFlop;
			IsOutOfPositionFlop = model.IsOutOfPositionFlop;

			setting = false;
		}

		/// <summary>
		/// Mutates and returns the same instance it is given, so the caller's object is changed in
		/// place.
		/// </summary>
		public override ReportHandDataFilter GetModel(ReportHandDataFilter model)
		{
			model.Room = Room;
			model.IsZoom = IsZoom;
			model.IsCap = IsCap;
			model.IsLimit = IsLimit;
			model.IsPotLimit = IsPotLimit;
			model.WentToShowdown = WentToShowdown;
			model.IsNoLimit = IsNoLimit;
			model.FishCount = FishCount.GetModel();
			model.BbAmount = BbAmount.GetModel();
			model.PlayersInHand = PlayersInHand.GetModel();
			model.TableSize = TableSize.GetModel();
			model.InitialStacksize = InitialStacksize.GetModel();

			model.WonHand = WonHand;

			model.DistanceToFish = DistanceToFish;
			model.MaxFishVpip = FishVpip.GetModel();
			model.CurrentSessionLengthMinutes = CurrentSessionLengthMinutes.GetModel();

			var preflopRangeArray = PreflopRange.GetModel();
			// Round trip example: a model with PreflopRange null loads as 169 false cells and, if
			// none is ticked, is saved as null again; ticking one cell saves the full array.
			model.PreflopRange = preflopRangeArray.Any(x => x) ? preflopRangeArray : null;
			model.SomeonePostedBlindsOutOfQueue = SomeonePostedBlindsOutOfQueue;
			model.ActionFilter = ActionFilter.GetModel();

			model.PlayerPositions = Positions.GetModel();
			model.PositionsOfFirstRaiser = PositionsOfFirstRaiser.GetModel();

			model.IsInPositionFlop = IsInPositionFlop;
			model.IsOutOfPositionFlop = IsOutOfPositionFlop;

			return model;
		}

		/// <summary>
		/// The range argument is ignored; the whole filter is rebuilt from current state through
		/// the base class's parameterless GetModel, and the same instance goes to the event
		/// subscribers first, then to the observer.
		/// </summary>
		public void OnRangeChanged(Range range)
		{
			var filter = GetModel();
			FilterChanged?.Invoke(filter);
			observer?.OnReportHandDataFilterChanged(filter);
		}

		/// <summary>
		/// PropertyChanged-shaped handler that forwards to OnRangeChanged, except while SetModel is
		/// running, when setting is true.
		/// </summary>
		private void OnActionFilterCanExecuteChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (!setting)
				OnRangeChanged(null);
		}
	}
}
