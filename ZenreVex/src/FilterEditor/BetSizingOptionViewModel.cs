/*
 * Mirrors a BetSizingOption for editing. SetModel copies each model field into a bindable
 * property, and GetModel writes those properties back onto a given model. Every property setter
 * raises a change notification. The four reference flags ToPot, InM, InBB and ToPrevAction exclude
 * each other when one is set true. The undoing field turns that exclusion off while SetModel loads
 * stored values. The two ranges are wrapped in RangeViewModel instances on load and unwrapped
 * through their own GetModel on save.
 */
using System.Collections.Generic;
using ZenreVex.Model;
using Common;
using ZenreVex.Poker;
using ZenreVex.Common;

namespace ZenreVex.FilterEditor
{
	public class BetSizingOptionViewModel : ViewModelBase<BetSizingOption>
	{
		/// <summary>
		/// True only while SetModel runs, so the flag setters store loaded values as they are. For
		/// example, a model with both InBB and InM true keeps both flags.
		/// </summary>
		bool undoing = false;

		#region Constructor
		public BetSizingOptionViewModel() : base(null)
		{
		}
		#endregion

		#region Methods

		#region SetModel
		public override void SetModel(BetSizingOption model)
		{
			undoing = true;

			Description = model.Description;
			ActionType = model.ActionType;
			HandStage = model.HandStage;
			// SetModel replaces both range view models with new instances rather than updating
			// them, so bindings see AmountToXRange and EffStacksizeToXRange change.
			AmountToXRange = new RangeViewModel(model.AmountRange, null, null);
			EffStacksizeToXRange = new RangeViewModel(model.StacksizeToXRange, null, null);
			IsAllin = model.IsAllin;
			IsNotAllin = model.NotAllin;
			InBB = model.InBB;
			InM = model.InM;
			ToPot = model.ToPot;
			ToPrevAction = model.ToPrevAction;

			// The reset must come after every assignment. If SetModel throws before reaching it,
			// undoing stays true and the flags stop clearing each other.
			undoing = false;
		}
		#endregion

		#region GetModel
		/// <summary>
		/// Fills and returns the caller's instance instead of creating one. Note that IsNotAllin
		/// maps to NotAllin on the model.
		/// </summary>
		public override BetSizingOption GetModel(BetSizingOption model)
		{
			model.Description = Description;
			model.ActionType = ActionType;
			model.HandStage = HandStage;
			model.AmountRange = AmountToXRange.GetModel();
			model.StacksizeToXRange = EffStacksizeToXRange.GetModel();
			model.IsAllin = IsAllin;
			model.NotAllin = IsNotAllin;
			model.InBB = InBB;
			model.InM = InM;
			model.ToPot = ToPot;
			model.ToPrevAction = ToPrevAction;
			return model;
		}
		#endregion

		#endregion

		#region Properties

		#region AvailableActionTypes
		/// <summary>
		/// Plain property with no change notification, and SetModel does not fill it.
		/// </summary>
		List<ActionTypes> availableActionTypes;
		public List<ActionTypes> AvailableActionTypes
		{
			get { return availableActionTypes; }
			set { availableActionTypes = value; }
		}
		#endregion

		#region AvailableHandStages
		List<HandStage> availableHandStages;
		public List<HandStage> AvailableHandStages
		{
			get { return availableHandStages; }
			set { availableHandStages = value; }
		}
		#endregion

		#region Description
		string description;
		public string Description
		{
			get { return description; }
			set
			{
				description = value;
				RaisePropertyChanged("Description");
			}
		}
		#endregion

		#region ActionType
		ActionTypes actionType;
		public ActionTypes ActionType
		{
			get { return actionType; }
			set
			{
				actionType = value;
				RaisePropertyChanged("ActionType");
			}
		}
		#endregion

		#region HandStage
		HandStage handStage;
		public HandStage HandStage
		{
			get { return handStage; }
			set
			{
				handStage = value;
				RaisePropertyChanged("HandStage");
			}
		}
		#endregion

		#region AmountToXRange
		RangeViewModel amountToXRange;
		public RangeViewModel AmountToXRange
		{
			get { return amountToXRange; }
			set
			{
				amountToXRange = value;
				RaisePropertyChanged("AmountToXRange");
			}
		}
		#endregion

		#region EffStacksizeToXRange
		RangeViewModel effStacksizeToXRange;
		public RangeViewModel EffStacksizeToXRange
		{
			get { return effStacksizeToXRange; }
			set
			{
				effStacksizeToXRange = value;
				RaisePropertyChanged("EffStacksizeToXRange");
			}
		}
		#endregion

		#region IsAllin
		bool isAllin;
		public bool IsAllin
		{
			get { return isAllin; }
			set
			{
				isAllin = value;
				RaisePropertyChanged("IsAllin");
			}
		}
		#endregion

		#region IsNotAllin
		bool isNotAllin;
		public bool IsNotAllin
		{
			get { return isNotAllin; }
			set
			{
				isNotAllin = value;
				RaisePropertyChanged("IsNotAllin");
			}
		}
		#endregion

		#region ToPot
		bool toPot;
		public bool ToPot
		{
			get { return toPot; }
			set
			{
				toPot = value;
				RaisePropertyChanged("ToPot");
				// Only a true value clears the other flags; setting ToPot false leaves them
				// untouched. Each clearing call goes through the other setter, which raises its
				// own notification and, receiving false, clears nothing further. Example: with InM
				// true, setting ToPot true leaves only ToPot set.
				if (!undoing && value)
				{
					InBB = false;
					InM = false;
					ToPrevAction = false;
				}
			}
		}
		#endregion

		#region InM
		bool inM;
		public bool InM
		{
			get { return inM; }
			set
			{
				inM = value;
				RaisePropertyChanged("InM");
				// Same exclusion rule as ToPot, here keeping InM as the only flag set.
				if (!undoing && value)
				{
					InBB = false;
					ToPot = false;
					ToPrevAction = false;
				}
			}
		}
		#endregion

		#region InBB
		bool inBB;
		public bool InBB
		{
			get { return inBB; }
			set
			{
				inBB = value;
				RaisePropertyChanged("InBB");
				// Same exclusion rule, keeping InBB as the only flag set.
				if (!undoing && value)
				{
					InM = false;
					ToPot = false;
					ToPrevAction = false;
				}
			}
		}
		#endregion

		#region ToPrevAction
		bool toPrevAction;
		public bool ToPrevAction
		{
			get { return toPrevAction; }
			set
			{
				toPrevAction = value;
				RaisePropertyChanged("ToPrevAction");
				// Same exclusion rule, keeping ToPrevAction as the only flag set.
				if (!undoing && value)
				{
					InBB = false;
					ToPot = false;
					InM = false;
				}
			}
		}
		#endregion

		#endregion
	}
}
