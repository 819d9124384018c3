using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.PopupHudEditor;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.FilterEditor
{
  /// <summary>
  /// Represents an action group in a filter. It's view model of ActionInFilter.
  /// </summary>
  public class ActionInFilterViewModel : ViewModelBase<ActionInFilter>, ISelectable
  {
    /// <summary>
    /// Flag which signal that we are setting the model.
    /// </summary>
    private bool setModel_ = false;

    public ActionInFilterViewModel(ActionInFilter model, bool setModel, object parent)
      : base(model, setModel, parent)
    {
    }

    /// <summary>
    /// Represents a type of action of this action group. We use FilterActionTypes instead of ActionType,
    /// because we distinguish an all-in action (allIn) and a simple one
    /// </summary>
    private FilterActionTypes filterActionType_;

    /// <summary>
    /// If it's true, then we mean hero's action (not action of villains)
    /// </summary>
    private bool isHerosAction_;

    /// <summary>
    /// Flag which specifies whether an action group is selected in GUI. 
    /// </summary>
    private bool isSelected_;

    /// <summary>
    /// Flag which specifies whether an action group is in stock state. 
    /// </summary>
    private bool isDefault_;

    /// <summary>
    /// Which positions will be in  range of positions.
    /// </summary>
    private PositionsDialogViewModel positions_;

    /// <summary>
    /// Apply stat ranges to left or right villain.
    /// </summary>
    private bool isStatRangesAppliedToLeftVillains_;

    /// <summary>
    /// Stat ranges. E.g. VPIP, AF...
    /// </summary>
    private ListViewModel<FilterStatRange, FilterStatRangeViewModel> statRanges_;

    /// <summary>
    /// Whether an action group is first non-fold action on a street.
    /// </summary>
    private bool isFirstNonFoldActionOnStreet_;

    /// <summary>
    /// Whether an action group is last non-fold action on a street.
    /// </summary>
    private bool isLastNonFoldActionOnStreet_;

    /// <summary>
    /// Whether an action group is first player's action on a street.
    /// </summary>
    private bool isFirstPlayersActionOnStreet_;

    /// <summary>
    /// Whether an action group is last player's action on a street.
    /// </summary>
    private bool isLastPlayersActionOnStreet_;

    /// <summary>
    /// Whether player is in position to everyone.
    /// </summary>
    private bool isInPositionToEveryone_;

    /// <summary>
    /// Whether player is out of position to everyone.
    /// </summary>
    private bool isOutOfPositionToEveryone_;

    /// <summary>
    /// Stack size of player or villain will be in range in [BB]
    /// </summary>
    private bool isStacksizeInBB_;

    /// <summary>
    /// Stack size of player or villain will be in range in [M]
    /// </summary>
    private bool isStacksizeInM_;

    /// <summary>
    /// Stack size of player or villain will be in range in [BB]
    /// </summary>
    private RangeViewModel stacksizeRange_;

    /// <summary>
    /// Stack size of player or villain to initial pot will be in range in [BB]
    /// </summary>
    private RangeViewModel stacksizeToInitialPotRange_;

    /// <summary>
    /// Effective stacksize of player or villain will be in range in [BB]
    /// </summary>
    private bool isEffStacksizeInBB_;

    /// <summary>
    /// Effective stacksize of player or villain will be in range in [M]
    /// </summary>
    private bool isEffStacksizeInM_;

    /// <summary>
    /// Effective stacksize of player or villain will be in range in [BB]
    /// </summary>
    private RangeViewModel effStacksizeRange_;

    /// <summary>
    /// Effective stacksize of player or villain after 
    /// </summary>
    private bool isEffStacksizeAmongVpipedInBB_;

    /// <summary>
    /// Effective stacksize of player or villain after 
    /// </summary>
    private bool isEffStacksizeAmongVpipedInM_;

    /// <summary>
    /// Effective stacksize of player or villain
    /// </summary>
    private RangeViewModel effStacksizeAmonthVpipedRange_;

    /// <summary>
    /// Effective stacksize of player or villain
    /// </summary>
    private RangeViewModel effStacksizeToPotRange_;

    /// <summary>
    /// Effective stacksize of player or villain
    /// </summary>
    private RangeViewModel effStacksizeToPrevVillActionRange_;

    /// <summary>
    /// Effective stacksize of player or villain
    /// </summary>
    private RangeViewModel effStacksizeToInitialPotRange_;

    /// <summary>
    /// Is Bet size in bb
    /// </summary>
    private bool isBetSizeInBB_;

    /// <summary>
    /// Is Bet size in M
    /// </summary>
    private bool isBetSizeInM_;

    /// <summary>
    /// Bet size range
    /// </summary>
    private RangeViewModel betSizeRange_;

    /// <summary>
    /// Bet size in % to pot
    /// </summary>
    private RangeViewModel betSizeToPotRange_;

    /// <summary>
    /// Bet size in % to initial pot in street
    /// </summary>
    private RangeViewModel betSizeToInitialPotOnStreetRange_;

    /// <summary>
    /// Bet size in % to previous action
    /// </summary>
    private RangeViewModel betSizeToPrevVillActionRange_;

    /// <summary>
    /// Bet size to effective stack
    /// </summary>
    private RangeViewModel betSizeToEffStackRange_;

    /// <summary>
    /// Controls whether all-in excluded. Don't take in accout bets that call all-in. 
    /// </summary>
    private bool excludeAllIn_;

    /// <summary>
    /// Do not use hands which are set as all-in only
    /// </summary>
    private bool onlyAllin_;

    /// <summary>
    /// Whether hero in a pot
    /// </summary>
    private bool isHero_;

    /// <summary>
    /// Whether not hero in a pot
    /// </summary>
    private bool isNotHero_;

    /// <summary>
    /// Whether hero checks all street, but it's he on whom the action is applied
    /// Show either hero's nickname or empty string
    /// </summary>
    private bool isHeroInHand_;

    /// <summary>
    /// Whether villain is reg
    /// </summary>
    private bool isReg_;

    /// <summary>
    /// Whether villain is fish
    /// </summary>
    private bool isFish_;

    /// <summary>
    /// Whether villain is fish or at least one reg left
    /// </summary>
    private bool isFishOrAtLeastOneRegLeft_;

    /// <summary>
    /// Total pot size (sb + bb + ante + bets) before hero/villain action.
    /// </summary>
    private RangeViewModel potBeforeActionRange_;

    /// <summary>
    /// Id of a player the stack size is applied to.
    /// </summary>
    private int playerId_;

    /// <summary>
    /// Countains player ids which can be selected in GUI.
    /// </summary>
    private List<int> availablePlayerIds_;

    /// <summary>
    /// Specifies whether action is first to invest its stack to the pot. (Open to all-in).
    /// </summary>
    private bool isFirstRaiseOnStreet_;

    /// <summary>
    /// Specifies whether action is first postflop action from IP after preflop raise.
    /// </summary>
    private bool isInPositionToPlayersVpiped_;

    /// <summary>
    /// Specifies whether action is first postflop action from OOP after preflop raise.
    /// </summary>
    private bool isOutOfPositionToPlayersVpiped_;

    /// <summary>
    /// Set model.
    /// </summary>
    /// <param name="model">model</param>
    public override void SetModel(ActionInFilter model)
    {
      // Suppresses UpdateIsDefault while the properties below are filled. Each range and the
      // positions view model are hooked to OnValueChanged, so without this flag every assignment
      // would rebuild and check the model from half-loaded state. The check runs once at the end
      // instead.
      setModel_ = true;

      // The filter action type is derived from both the stored action type and the IsPlayersAction
      // flag, so both must be read from the same model.
      FilterActionType = FilterActionTypesHelper.GetType(model.Type, model.IsPlayersAction);

      IsHerosAction = model.IsPlayersAction;
      // A new positions view model is created on every load and hooked to OnValueChanged, so
      // editing positions re-evaluates IsDefault.
      Positions = new PositionsDialogViewModel(model.Positions);
      Positions.PropertyChanged += OnValueChanged;

      // Each stat range item view model is built with its second argument set to true.
      StatRanges = new ListViewModel<FilterStatRange, FilterStatRangeViewModel>(model.StatRanges, null, x => new FilterStatRangeViewModel(x, true, null));
      IsStatRangesAppliedToLeftVillains = model.IsStatRangesAppliedToLeftVillains;

      PlayerId = model.PlayerId;
      // The selectable player ids are always 0 through 5, whatever PlayerId the model holds.
      AvailablePlayerIds = new List<int> { 0, 1, 2, 3, 4, 5 };

      // Boolean conditions are stored as key presence only. Any value under the key reads as true,
      // and a missing key reads as false.
      IsFirstNonFoldActionOnStreet = model.Pars.ContainsKey(ActionParameters.IsFirstNonFoldActionOnStreet);
      IsLastNonFoldActionOnStreet = model.Pars.ContainsKey(ActionParameters.IsLastNonFoldActionOnStreet);
      IsFirstRaiseOnStreet = model.Pars.ContainsKey(ActionParameters.IsFirstRaiseOnStreet);

      IsInPositionToEveryone = model.Pars.ContainsKey(ActionParameters.IsInPositionToEveryone);
      IsOutOfPositionToEveryone = model.Pars.ContainsKey(ActionParameters.IsOutOfPositionToEveryone);

      IsInPositionToPlayersVpiped = model.Pars.ContainsKey(ActionParameters.IsInPositionPostflopToAllVpiped);
      IsOutOfPositionToPlayersVpiped = model.Pars.ContainsKey(ActionParameters.IsOutOfPositionPostflopToAllVpiped);

      IsFirstPlayersActionOnStreet = model.Pars.ContainsKey(ActionParameters.IsFirstPlayersActionOnStreet);
      IsLastPlayersActionOnStreet = model.Pars.ContainsKey(ActionParameters.IsLastPlayersActionOnStreet);

      // The unit is M if either M bound is stored, and BB otherwise. Because a range side is only
      // saved when it differs from its default, an M range left at its defaults writes no M keys
      // and loads back as BB.
      IsBetSizeInM = model.Pars.ContainsKey(ActionParameters.AmountInMLeft) || model.Pars.ContainsKey(ActionParameters.AmountInMRight);
      // Exactly one of the BB and M flags is true after loading.
      IsBetSizeInBB = !IsBetSizeInM;

      // The bound keys read here must match the unit chosen above. GetModel writes the same range
      // back under the keys of whichever unit flag is set at save time.
      if (IsBetSizeInBB)
        BetSizeRange = InitRangeViewModel(model, ActionParameters.AmountInBBLeft, ActionParameters.AmountInBBRight);
      else
        BetSizeRange = InitRangeViewModel(model, ActionParameters.AmountInMLeft, ActionParameters.AmountInMRight);

      BetSizeToPotRange = InitRangeViewModel(model, ActionParameters.AmountToPotLeft, ActionParameters.AmountToPotRight);
      BetSizeToInitialPotOnStreetRange = InitRangeViewModel(model, ActionParameters.AmountToInitialPotLeft, ActionParameters.AmountToInitialPotRight);
      // This range defaults to 0 to 1 rather than 0 to infinity. A saved side equal to 0 or 1 is
      // therefore omitted on save and restored from this default on load.
      BetSizeToEffStackRange = InitRangeViewModel(model, ActionParameters.BetSizeToEffStackLeft, ActionParameters.BetSizeToEffStackRight, new Common.Range(0, 1));
      // The upper bound of the bet-to-effective-stack range cannot be set to infinity in the
      // editor.
      BetSizeToEffStackRange.IsRightInfinityPossible = false;

      // Bet size to previous villain's action
      BetSizeToPrevVillActionRange = InitRangeViewModel(model, ActionParameters.AmountToPrevActionLeft, ActionParameters.AmountToPrevActionRight);
      IsHero = model.Pars.ContainsKey(ActionParameters.IsHeroByNickname);
      PotBeforeActionRange = InitRangeViewModel(model, ActionParameters.PotBeforeActionLeft, ActionParameters.PotBeforeActionRight);
      StacksizeToInitialPotRange = InitRangeViewModel(model, ActionParameters.StacksizeToInitPotLeft, ActionParameters.StacksizeToInitPotRight);

      // Same unit rule as the bet size: any stored M bound selects M, otherwise BB.
      IsStacksizeInM = model.Pars.ContainsKey(ActionParameters.StacksizeInMLeft) || model.Pars.ContainsKey(ActionParameters.StacksizeInMRight);
      IsStacksizeInBB = !IsStacksizeInM;
      if (IsStacksizeInBB)
        StacksizeRange = InitRangeViewModel(model, ActionParameters.StacksizeInBBLeft, ActionParameters.StacksizeInBBRight);
      else
        StacksizeRange = InitRangeViewModel(model, ActionParameters.StacksizeInMLeft, ActionParameters.StacksizeInMRight);

      // Same unit rule for the effective stack size range.
      IsEffStacksizeInM = model.Pars.ContainsKey(ActionParameters.EffStacksizeInMLeft) || model.Pars.ContainsKey(ActionParameters.EffStacksizeInMRight);
      IsEffStacksizeInBB = !IsEffStacksizeInM;
      if (IsEffStacksizeInBB)
        EffStacksizeRange = InitRangeViewModel(model, ActionParameters.EffStacksizeInBBLeft, ActionParameters.EffStacksizeInBBRight);
      else
        EffStacksizeRange = InitRangeViewModel(model, ActionParameters.EffStacksizeInMLeft, ActionParameters.EffStacksizeInMRight);

      EffStacksizeToPotRange = InitRangeViewModel(model, ActionParameters.EffStacksizeToPotLeft, ActionParameters.EffStacksizeToPotRight);
      EffStacksizeToPrevVillActionRange = InitRangeViewModel(model, ActionParameters.EffStacksizeToPrevActionLeft, ActionParameters.EffStacksizeToPrevActionRight);
      EffStacksizeToInitialPotRange = InitRangeViewModel(model, ActionParameters.EffStacksizeToInitPotLeft, ActionParameters.EffStacksizeToInitPotRight);

      // Same unit rule for the effective stack among VPIPed players.
      IsEffStacksizeAmongVpipedInM = model.Pars.ContainsKey(ActionParameters.EffStacksizeAmongVpipedInMLeft) || model.Pars.ContainsKey(ActionParameters.EffStacksizeAmongVpipedInMRight);
      IsEffStacksizeAmongVpipedInBB = !IsEffStacksizeAmongVpipedInM;
      if (IsEffStacksizeAmongVpipedInBB)
        EffStacksizeAmonthVpipedRange = InitRangeViewModel(model, ActionParameters.EffStacksizeAmongVpipedInBBLeft, ActionParameters.EffStacksizeAmongVpipedInBBRight);
      else
        EffStacksizeAmonthVpipedRange = InitRangeViewModel(model, ActionParameters.EffStacksizeAmongVpipedInMLeft, ActionParameters.EffStacksizeAmongVpipedInMRight);

      OnlyAllin = model.Pars.ContainsKey(ActionParameters.OnlyAllin);
      ExcludeAllIn = model.Pars.ContainsKey(ActionParameters.ExcludeAllin);

      IsReg = model.Pars.ContainsKey(ActionParameters.IsReg);
      IsFish = model.Pars.ContainsKey(ActionParameters.IsFish);
      IsFishOrAtLeastOneRegLeft = model.Pars.ContainsKey(ActionParameters.IsFishOrAtLeast2RegsLeft);
      IsHeroInHand = model.Pars.ContainsKey(ActionParameters.IsHeroLeftInHand);
      IsNotHero = model.Pars.ContainsKey(ActionParameters.IsNotHeroByNickname);

      // Stat range collection changes are hooked only after the list is built. Adding or removing
      // a stat range then re-evaluates IsDefault.
      StatRanges.Items.CollectionChanged += OnStatRangesChanged;

      // The flag must be cleared before the call below, or UpdateIsDefault would return without
      // doing anything.
      setModel_ = false;

      // A single default-state check runs against the fully loaded values.
      UpdateIsDefault();
    }

    /// <summary>
    /// Return action group model of this view model.
    /// </summary>
    /// <returns>ActionInFilter</returns>
    public override ActionInFilter GetModel(ActionInFilter model)
    {
      // Put filter action type
      model.Type = FilterActionTypesHelper.GetActionType(FilterActionType);
      // IsHerosAction is saved separately from the action type. Both together reproduce
      // FilterActionType on the next load.
      model.IsPlayersAction = IsHerosAction;

      // Save common data
      model.Positions = Positions.GetModel();
      model.StatRanges = StatRanges.GetModel();
      model.IsStatRangesAppliedToLeftVillains = IsStatRangesAppliedToLeftVillains;
      model.PlayerId = PlayerId;

      // Parameters are rebuilt from scratch on every save. A flag turned off or a range reset to
      // its default then leaves no key behind, rather than a stale one.
      model.Pars.Clear();

      PutBoolValueToPars(IsFirstNonFoldActionOnStreet, ActionParameters.IsFirstNonFoldActionOnStreet);
      PutBoolValueToPars(IsLastNonFoldActionOnStreet, ActionParameters.IsLastNonFoldActionOnStreet);
      PutBoolValueToPars(IsFirstPlayersActionOnStreet, ActionParameters.IsFirstPlayersActionOnStreet);
      PutBoolValueToPars(IsLastPlayersActionOnStreet, ActionParameters.IsLastPlayersActionOnStreet);
      PutBoolValueToPars(IsFirstRaiseOnStreet, ActionParameters.IsFirstRaiseOnStreet);

      PutBoolValueToPars(IsInPositionToEveryone, ActionParameters.IsInPositionToEveryone);
      PutBoolValueToPars(IsOutOfPositionToEveryone, ActionParameters.IsOutOfPositionToEveryone);

      PutBoolValueToPars(IsInPositionToPlayersVpiped, ActionParameters.IsInPositionPostflopToAllVpiped);
      PutBoolValueToPars(IsOutOfPositionToPlayersVpiped, ActionParameters.IsOutOfPositionPostflopToAllVpiped);

      // The bet size range is written under BB or M keys according to the current unit flag. The
      // numbers themselves are not converted when the unit changes.
      if (IsBetSizeInBB)
      {
        PutRangeValueToPars(BetSizeRange, ActionParameters.AmountInBBLeft, ActionParameters.AmountInBBRight);
      }
      else
      {
        PutRangeValueToPars(BetSizeRange, ActionParameters.AmountInMLeft, ActionParameters.AmountInMRight);
      }

      PutRangeValueToPars(BetSizeToPotRange, ActionParameters.AmountToPotLeft, ActionParameters.AmountToPotRight);
      PutRangeValueToPars(BetSizeToEffStackRange, ActionParameters.BetSizeToEffStackLeft, ActionParameters.BetSizeToEffStackRight);
      PutRangeValueToPars(BetSizeToInitialPotOnStreetRange, ActionParameters.AmountToInitialPotLeft, ActionParameters.AmountToInitialPotRight);
      // Bet size to previous villain's action
      PutRangeValueToPars(BetSizeToPrevVillActionRange, ActionParameters.AmountToPrevActionLeft, ActionParameters.AmountToPrevActionRight);

      // Same unit choice for the stack size range as in loading.
      if (IsStacksizeInBB)
      {
        PutRangeValueToPars(StacksizeRange, ActionParameters.StacksizeInBBLeft, ActionParameters.StacksizeInBBRight);
      }
      else
      {
        PutRangeValueToPars(StacksizeRange, ActionParameters.StacksizeInMLeft, ActionParameters.StacksizeInMRight);
      }

      PutRangeValueToPars(StacksizeToInitialPotRange, ActionParameters.StacksizeToInitPotLeft, ActionParameters.StacksizeToInitPotRight);

      // Same unit choice for the effective stack size range.
      if (IsEffStacksizeInBB)
      {
        PutRangeValueToPars(EffStacksizeRange, ActionParameters.EffStacksizeInBBLeft, ActionParameters.EffStacksizeInBBRight);
      }
      else
      {
        PutRangeValueToPars(EffStacksizeRange, ActionParameters.EffStacksizeInMLeft, ActionParameters.EffStacksizeInMRight);
      }

      // Same unit choice for the effective stack among VPIPed players.
      if (IsEffStacksizeAmongVpipedInBB)
      {
        PutRangeValueToPars(EffStacksizeAmonthVpipedRange, ActionParameters.EffStacksizeAmongVpipedInBBLeft, ActionParameters.EffStacksizeAmongVpipedInBBRight);
      }
      else
      {
        PutRangeValueToPars(EffStacksizeAmonthVpipedRange, ActionParameters.EffStacksizeAmongVpipedInMLeft, ActionParameters.EffStacksizeAmongVpipedInMRight);
      }
      PutRangeValueToPars(EffStacksizeToPotRange, ActionParameters.EffStacksizeToPotLeft, ActionParameters.EffStacksizeToPotRight);
      PutRangeValueToPars(EffStacksizeToPrevVillActionRange, ActionParameters.EffStacksizeToPrevActionLeft, ActionParameters.EffStacksizeToPrevActionRight);
      PutRangeValueToPars(EffStacksizeToInitialPotRange, ActionParameters.EffStacksizeToInitPotLeft, ActionParameters.EffStacksizeToInitPotRight);

      PutBoolValueToPars(OnlyAllin, ActionParameters.OnlyAllin);
      PutBoolValueToPars(ExcludeAllIn, ActionParameters.ExcludeAllin);

      PutBoolValueToPars(IsFish, ActionParameters.IsFish);
      PutBoolValueToPars(IsReg, ActionParameters.IsReg);
      PutBoolValueToPars(IsFishOrAtLeastOneRegLeft, ActionParameters.IsFishOrAtLeast2RegsLeft);
      PutBoolValueToPars(IsHero, ActionParameters.IsHeroByNickname);
      PutBoolValueToPars(IsNotHero, ActionParameters.IsNotHeroByNickname);

      PutBoolValueToPars(IsHeroInHand, ActionParameters.IsHeroLeftInHand);

      return model;
    }

    /// <summary>
    /// Put range value to filter parameters if it's changed
    /// </summary>
    /// <param name="range">view model</param>
    /// <param name="leftKey">left key of filter parameter</param>
    /// <param name="rightKey">right key of filter parameter</param>
    private void PutRangeValueToPars(RangeViewModel range, ActionParameters leftKey, ActionParameters rightKey)
    {
      // Only a bound that differs from its range's default by more than 1e-06 is stored. For a 0
      // to infinity default, a left bound of 0.0000005 is not saved and loads back as 0. A left
      // bound of 2 is saved under the left key. Each key is added once per save, so the same key
      // pair must not be passed twice.
      if (!range.Left.IsAlmostEqual(range.DefaultValue.Left, 1e-06))
        Model.Pars.Add(leftKey, range.Left);
      // The right bound is compared with the default's right bound on its own. A range can
      // therefore store just one side, and loading fills the other side from the default.
      if (!range.Right.IsAlmostEqual(range.DefaultValue.Right, 1e-06))
        Model.Pars.Add(rightKey, range.Right);
    }

    /// <summary>
    /// Put bool values if it's true only
    /// </summary>
    /// <param name="var">value</param>
    /// <param name="key">filter parameter</param>
    private void PutBoolValueToPars(bool var, ActionParameters key)
    {
      // False is never written. Its absence is what SetModel reads as false, and the stored value
      // 1 itself is not inspected on load.
      if (var)
        Model.Pars.Add(key, 1);
    }

    #region ISelectable Members
    /// <summary>
    /// Get or sets selected flag of an action group.
    /// </summary>
    public bool IsSelected
    {
      get { return isSelected_; }
      set
      {
        // The change is computed before the field is overwritten, so the events below see the old
        // and new state correctly.
        bool isChanged = isSelected_ != value;
        isSelected_ = value;
        // PropertyChanged is raised on every set, even when the value is unchanged.
        RaisePropertyChanged("IsSelected");
        // The selected and unselected events are published only on a real transition. Setting the
        // same value twice publishes nothing.
        if (isChanged && value)
          Workflow.EventAggregator.GetEvent<ActionInFilterSelected>().Publish(this);
        if (isChanged && !value)
          Workflow.EventAggregator.GetEvent<ActionInFilterUnselected>().Publish(this);
      }
    }
    #endregion

    /// <summary>
    /// Gets or sets a type of action of this action group.
    /// </summary>
    public FilterActionTypes FilterActionType
    {
      get { return filterActionType_; }
      set
      {
        filterActionType_ = value;
      }
    }

    /// <summary>
    /// Gets or sets whether it's hero's action (not action of villains).
    /// </summary>
    public bool IsHerosAction
    {
      get { return isHerosAction_; }
      set { isHerosAction_ = value; }
    }

    /// <summary>
    /// Gets or sets flag which specifies whether an action group is in stock state. 
    /// </summary>
    public bool IsDefault
    {
      get { return isDefault_; }
      set
      {
        // Raised unconditionally. UpdateIsDefault assigns only when the value actually differs,
        // which avoids redundant notifications.
        isDefault_ = value;
        RaisePropertyChanged("IsDefault");
      }
    }

    /// <summary>
    /// Gets or sets which positions will be in  range of positions.
    /// </summary>
    public PositionsDialogViewModel Positions
    {
      get { return positions_; }
      set
      {
        positions_ = value;
        RaisePropertyChanged("Positions");
      }
    }

    /// <summary>
    /// Gets or sets apply stat ranges to left or right villain.
    /// </summary>
    public bool IsStatRangesAppliedToLeftVillains
    {
      get { return isStatRangesAppliedToLeftVillains_; }
      set
      {
        isStatRangesAppliedToLeftVillains_ = value;
        RaisePropertyChanged("IsStatRangesAppliedToLeftVillains");
      }
    }

    /// <summary>
    /// Gets or sets stat ranges. E.g. VPIP, AF...
    /// </summary>
    public ListViewModel<FilterStatRange, FilterStatRangeViewModel> StatRanges
    {
      get { return statRanges_; }
      set
      {
        statRanges_ = value;
        RaisePropertyChanged("StatRanges");
      }
    }

    #region PreflopActionView properties
    /// <summary>
    /// Gets or sets flag which specifies whether an action group is first on a street. 
    /// </summary>
    public bool IsFirstNonFoldActionOnStreet
    {
      get { return isFirstNonFoldActionOnStreet_; }
      set
      {
        isFirstNonFoldActionOnStreet_ = value;
        RaisePropertyChanged("IsFirstNonFoldActionOnStreet");
      }
    }

    /// <summary>
    /// Gets or sets flag which specifies whether an action group is last on a street. 
    /// </summary>
    public bool IsLastNonFoldActionOnStreet
    {
      get { return isLastNonFoldActionOnStreet_; }
      set
      {
        isLastNonFoldActionOnStreet_ = value;
        RaisePropertyChanged("IsLastNonFoldActionOnStreet");
      }
    }

    /// <summary>
    /// Gets or sets flag which specifies whether an action group is first villain's action on a street. 
    /// </summary>
    public bool IsFirstPlayersActionOnStreet
    {
      get { return isFirstPlayersActionOnStreet_; }
      set
      {
        isFirstPlayersActionOnStreet_ = value;
        RaisePropertyChanged("IsFirstPlayersActionOnStreet");
      }
    }

    /// <summary>
    /// Gets or sets flag which specifies whether an action group is last villain's action on a street. 
    /// </summary>
    public bool IsLastPlayersActionOnStreet
    {
      get { return isLastPlayersActionOnStreet_; }
      set
      {
        isLastPlayersActionOnStreet_ = value;
        RaisePropertyChanged("IsLastPlayersActionOnStreet");
      }
    }

    /// <summary>
    /// Gets or sets flag which specifies whether hero is in position to everyone. 
    /// </summary>
    public bool IsInPositionToEveryone
    {
      get { return isInPositionToEveryone_; }
      set
      {
        isInPositionToEveryone_ = value;
        RaisePropertyChanged("IsInPositionToEveryone");
      }
    }

    /// <summary>
    /// Gets or sets flag which specifies whether hero is out of position to everyone. 
    /// </summary>
    public bool IsOutOfPositionToEveryone
    {
      get { return isOutOfPositionToEveryone_; }
      set
      {
        isOutOfPositionToEveryone_ = value;
        RaisePropertyChanged("IsOutOfPositionToEveryone");
      }
    }

    /// <summary>
    /// Gets or sets stacksize In BB of corresponding filter action group. 
    /// </summary>
    public bool IsStacksizeInBB
    {
      get { return isStacksizeInBB_; }
      set
      {
        isStacksizeInBB_ = value;
        RaisePropertyChanged("IsStacksizeInBB");
      }
    }

    /// <summary>
    /// Gets or sets stacksize In M of corresponding filter action group. 
    /// </summary>
    public bool IsStacksizeInM
    {
      get { return isStacksizeInM_; }
      set
      {
        isStacksizeInM_ = value;
        RaisePropertyChanged("IsStacksizeInM");
      }
    }

    /// <summary>
    /// Gets or sets stacksize In BB of corresponding filter action group. 
    /// </summary>
    public RangeViewModel StacksizeRange
    {
      get { return stacksizeRange_; }
      set
      {
        stacksizeRange_ = value;
        RaisePropertyChanged("StacksizeRange");
      }
    }

    public RangeViewModel StacksizeToInitialPotRange
    {
      get { return stacksizeToInitialPotRange_; }
      set
      {
        stacksizeToInitialPotRange_ = value;
        RaisePropertyChanged("StacksizeToInitialPotRange");
      }
    }

    /// <summary>
    /// Gets or sets stacksize In BB of corresponding filter action group. 
    /// </summary>
    public bool IsEffStacksizeInBB
    {
      get { return isEffStacksizeInBB_; }
      set
      {
        isEffStacksizeInBB_ = value;
        RaisePropertyChanged("IsEffStacksizeInBB");
      }
    }

    /// <summary>
    /// Gets or sets stacksize In M of corresponding filter action group. 
    /// </summary>
    public bool IsEffStacksizeInM
    {
      get { return isEffStacksizeInM_; }
      set
      {
        isEffStacksizeInM_ = value;
        RaisePropertyChanged("IsEffStacksizeInM");
      }
    }

    /// <summary>
    /// Gets or sets stacksize In BB of corresponding filter action group. 
    /// </summary>
    public RangeViewModel EffStacksizeRange
    {
      get { return effStacksizeRange_; }
      set
      {
        effStacksizeRange_ = value;
        RaisePropertyChanged("EffStacksizeRange");
      }
    }

    /// <summary>
    /// Gets or sets stacksize In BB of corresponding filter action group. 
    /// </summary>
    public bool IsEffStacksizeAmongVpipedInBB
    {
      get { return isEffStacksizeAmongVpipedInBB_; }
      set
      {
        isEffStacksizeAmongVpipedInBB_ = value;
        RaisePropertyChanged("IsEffStacksizeAmongVpipedInBB");
      }
    }

    /// <summary>
    /// Gets or sets stacksize In M of corresponding filter action group. 
    /// </summary>
    public bool IsEffStacksizeAmongVpipedInM
    {
      get { return isEffStacksizeAmongVpipedInM_; }
      set
      {
        isEffStacksizeAmongVpipedInM_ = value;
        RaisePropertyChanged("IsEffStacksizeAmongVpipedInM");
      }
    }

    /// <summary>
    /// Gets or sets stacksize In BB of corresponding filter action group. 
    /// </summary>
    public RangeViewModel EffStacksizeAmonthVpipedRange
    {
      get { return effStacksizeAmonthVpipedRange_; }
      set
      {
        effStacksizeAmonthVpipedRange_ = value;
        RaisePropertyChanged("EffStacksizeAmonthVpipedRange");
      }
    }

    public RangeViewModel EffStacksizeToPotRange
    {
      get { return effStacksizeToPotRange_; }
      set
      {
        effStacksizeToPotRange_ = value;
        RaisePropertyChanged("EffStacksizeToPotRange");
      }
    }

    public RangeViewModel EffStacksizeToPrevVillActionRange
    {
      get { return effStacksizeToPrevVillActionRange_; }
      set
      {
        effStacksizeToPrevVillActionRange_ = value;
        RaisePropertyChanged("EffStacksizeToPrevVillActionRange");
      }
    }

    public RangeViewModel EffStacksizeToInitialPotRange
    {
      get { return effStacksizeToInitialPotRange_; }
      set
      {
        effStacksizeToInitialPotRange_ = value;
        RaisePropertyChanged("EffStacksizeToInitialPotRange");
      }
    }

    /// <summary>
    /// Gets or sets whether bet size In bb of corresponding filter action group. 
    /// </summary>
    public bool IsBetSizeInBB
    {
      get { return isBetSizeInBB_; }
      set
      {
        isBetSizeInBB_ = value;
        RaisePropertyChanged("IsBetSizeInBB");
      }
    }

    /// <summary>
    /// Gets or sets whether bet size In m of corresponding filter action group. 
    /// </summary>
    public bool IsBetSizeInM
    {
      get { return isBetSizeInM_; }
      set
      {
        isBetSizeInM_ = value;
        RaisePropertyChanged("IsBetSizeInM");
      }
    }

    /// <summary>
    /// Gets or sets Bet size range
    /// </summary>
    public RangeViewModel BetSizeRange
    {
      get { return betSizeRange_; }
      set
      {
        betSizeRange_ = value;
        RaisePropertyChanged("BetSizeRange");
      }
    }

    public RangeViewModel BetSizeToPotRange
    {
      get { return betSizeToPotRange_; }
      set
      {
        betSizeToPotRange_ = value;
        RaisePropertyChanged("BetSizeToPotRange");
      }
    }

    public RangeViewModel BetSizeToInitialPotOnStreetRange
    {
      get { return betSizeToInitialPotOnStreetRange_; }
      set
      {
        betSizeToInitialPotOnStreetRange_ = value;
        RaisePropertyChanged("BetSizeToInitialPotOnStreetRange");
      }
    }

    /// <summary>
    /// Gets bet size to previous villain's action
    /// </summary>
    public RangeViewModel BetSizeToPrevVillActionRange
    {
      get { return betSizeToPrevVillActionRange_; }
      set
      {
        betSizeToPrevVillActionRange_ = value;
        RaisePropertyChanged("BetSizeToPrevVillActionRange");
      }
    }

    /// <summary>
    /// Gets or sets bet size to effective stack
    /// </summary>
    public RangeViewModel BetSizeToEffStackRange
    {
      get { return betSizeToEffStackRange_; }
      set
      {
        betSizeToEffStackRange_ = value;
        RaisePropertyChanged("BetSizeToEffStackRange");
      }
    }
    /// <summary>
    /// Gets or sets whether all-in excluded. Don't take in accout bets that call all-in. 
    /// </summary>
    public bool ExcludeAllIn
    {
      get { return excludeAllIn_; }
      set
      {
        excludeAllIn_ = value;
        RaisePropertyChanged("ExcludeAllIn");
      }
    }

    /// <summary>
    /// Gets or sets whether do not use hands which are set as all-in only
    /// </summary>
    public bool OnlyAllin
    {
      get { return onlyAllin_; }
      set
      {
        onlyAllin_ = value;
        RaisePropertyChanged("OnlyAllin");
      }
    }

    /// <summary>
    /// Gets or sets wheteher hero in a pot
    /// </summary>
    public bool IsHero
    {
      get { return isHero_; }
      set
      {
        isHero_ = value;
        RaisePropertyChanged("IsHero");
      }
    }

    /// <summary>
    /// Gets or sets wheteher not hero in a pot
    /// </summary>
    public bool IsNotHero
    {
      get { return isNotHero_; }
      set
      {
        isNotHero_ = value;
        RaisePropertyChanged("IsNotHero");
      }
    }

    /// <summary>
    /// Whether hero checks all street, but it's he on whom the action is applied
    /// Show either hero's nickname or empty string
    /// </summary>
    public bool IsHeroInHand
    {
      get { return isHeroInHand_; }
      set
      {
        isHeroInHand_ = value;
        RaisePropertyChanged("IsHeroInHand");
      }
    }

    /// <summary>
    /// Gets or sets whether villain is reg
    /// </summary>
    public bool IsReg
    {
      get { return isReg_; }
      set
      {
        isReg_ = value;
        RaisePropertyChanged("IsReg");
      }
    }

    /// <summary>
    /// Gets or sets whether villain is fish
    /// </summary>
    public bool IsFish
    {
      get { return isFish_; }
      set
      {
        isFish_ = value;
        RaisePropertyChanged("IsFish");
      }
    }
    public bool IsFishOrAtLeastOneRegLeft
    {
      get { return isFishOrAtLeastOneRegLeft_; }
      set
      {
        isFishOrAtLeastOneRegLeft_ = value;
        RaisePropertyChanged("IsFishOrAtLeastOneRegLeft");
      }
    }

    /// <summary>
    /// Gets or sets total pot size (sb + bb + ante + bets) before hero/villain action.
    /// </summary>
    public RangeViewModel PotBeforeActionRange
    {
      get { return potBeforeActionRange_; }
      set
      {
        potBeforeActionRange_ = value;
        RaisePropertyChanged("PotBeforeActionRange");
      }
    }

    /// <summary>
    /// Gets or sets id of a player the stack size is applied to.
    /// </summary>
    public int PlayerId
    {
      get { return playerId_; }
      set
      {
        playerId_ = value;
        RaisePropertyChanged("PlayerId");
      }
    }

    /// <summary>
    /// Gets or sets whether action is first to invest its stack to the pot. (Open to all-in).
    /// </summary>
    public bool IsFirstRaiseOnStreet
    {
      get { return isFirstRaiseOnStreet_; }
      set
      {
        isFirstRaiseOnStreet_ = value;
        RaisePropertyChanged("IsFirstRaiseOnStreet");
      }
    }

    /// <summary>
    /// Gets or sets whether action is first postflop action from IP after preflop raise.
    /// </summary>
    public bool IsInPositionToPlayersVpiped
    {
      get { return isInPositionToPlayersVpiped_; }
      set
      {
        isInPositionToPlayersVpiped_ = value;
        RaisePropertyChanged("IsInPositionToPlayersVpiped");
      }
    }

    /// <summary>
    /// Gets or sets whether action is first postflop action from OOP after preflop raise.
    /// </summary>
    public bool IsOutOfPositionToPlayersVpiped
    {
      get { return isOutOfPositionToPlayersVpiped_; }
      set
      {
        isOutOfPositionToPlayersVpiped_ = value;
        RaisePropertyChanged("IsOutOfPositionToPlayersVpiped");
      }
    }

    /// <summary>
    /// Gets or sets player ids which can be selected in GUI.
    /// </summary>
    public List<int> AvailablePlayerIds
    {
      get { return availablePlayerIds_; }
      set
      {
        availablePlayerIds_ = value;
      }
    }
    #endregion
    #region Methods
    /// <summary>
    /// Inits range view model.
    /// </summary>
    /// <param name="model">action in filter</param>
    /// <param name="leftKey">left key of filter parameter</param>
    /// <param name="rightKey">right key of filter parameter</param>
    /// <param name="defaultValue">default value of range</param>
    /// <returns>range view model</returns>
    private RangeViewModel InitRangeViewModel(ActionInFilter model, ActionParameters leftKey, ActionParameters rightKey, Range defaultValue = null)
    {
      double leftValue, rightValue;

      // A missing default means the range is 0 to infinity, the shared ZeroToInfInstance.
      if (defaultValue == null)
        defaultValue = Range.ZeroToInfInstance;

      // A bound absent from the parameters takes the default's bound. This matches
      // PutRangeValueToPars, which omits bounds equal to the default.
      if (!model.Pars.TryGetValue(leftKey, out leftValue))
        leftValue = defaultValue.Left;

      if (!model.Pars.TryGetValue(rightKey, out rightValue))
        rightValue = defaultValue.Right;

      // The default is kept on the view model because saving compares each bound against it.
      var vm = new RangeViewModel(new Range(leftValue, rightValue), defaultValue);
      // Every range edit re-evaluates IsDefault. During SetModel this is held back by setModel_.
      vm.PropertyChanged += OnValueChanged;
      return vm;
    }

    /// <summary>
    /// Updates property IsDefault
    /// </summary>
    public void UpdateIsDefault()
    {
      // Returns during SetModel so that the check never runs on a partly loaded state.
      if (setModel_)
        return;

      // The state is judged by rebuilding the model from the current view model values and asking
      // it whether it is default.
      bool isDefault = base.GetModel().IsDefault();
      // Assigns only on change, so IsDefault raises its notification only when the state flips.
      if (isDefault != IsDefault)
        IsDefault = isDefault;
    }

    /// <summary>
    /// Called when values in filter group were changed by user
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event args</param>
    void OnValueChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // Fires for any property of a range or of the positions view model, whatever the property
      // name.
      UpdateIsDefault();
    }

    /// <summary>
    /// Called when stat ranges of filter group were changed by user
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event args</param>
    void OnStatRangesChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      // Fires for any change to the stat range collection: add, remove, replace, move or reset.
      UpdateIsDefault();
    }
    #endregion
  }
}
