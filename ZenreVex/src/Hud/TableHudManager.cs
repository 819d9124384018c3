/*
 * Keeps one poker table's HUD in step with the hands seen at that table. Hands come either as live
 * message sequences, parsed by one HandFromMessageManager per side software, or as auto-imported
 * hands. Both kinds are handled under _tableHudViewLocker: a HudData is built through
 * HudDataHelper, and then the HUD is either created once or updated for a new hand or a further
 * action. CreateHud first checks stakes against trial or subscription limits, then sizes the HUD
 * from the table window's client area and builds the view on the dispatcher, waiting until it is
 * done. Profile and game-type switches rebuild the last HudData with the new choice, and Dispose
 * sets _isDisposed under the same lock so that later handlers stop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Threading;
using ClientServerCommon;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using MaterialDalronexDesign;
using Npgsql;
using Gurock.SmartInspect;
using ZenreVex.Model;

namespace ZenreVex.Hud
{
  /// <summary>
  /// One instance serves one table window handle; it also receives switch callbacks from the
  /// profile dialog.
  /// </summary>
  public class TableHudManager : ISwitchProfileDialogObserver, IDisposable
  {
    public IntPtr TableHwnd { get; set; }
    public Rooms Room { get; set; }

    /// <summary>
    /// Taken by HandleDynamicHand, OnHandAutoImported and Dispose, so hand handling and disposal
    /// never overlap.
    /// </summary>
    private readonly object _tableHudViewLocker = new object();
    /// <summary>
    /// Highest IndexOnTable accepted so far. A lower index is dropped and an equal one passes:
    /// after 12, an 11 is skipped while a repeated 12 is handled again.
    /// </summary>
    private int _lastProcessedMessageIndex = 0;
    /// <summary>
    /// Set only by HandleDynamicHand. A hand whose game number differs from this one is treated as
    /// new; the starting 0 makes the first hand new.
    /// </summary>
    private long _lastProcessedGameNumber = 0;
    public FrameworkElement HudView;
    public Grid RootGrid;
    private readonly IRegHelper _regHelper;
    private readonly TableDynamicHandsFlow _tableDynamicHandsFlow;
    /// <summary>
    /// Set when CreateHud refuses a hand that is over the stake limits.
    /// </summary>
    private bool _isOutOfStakes = false;
    private HudViewLogical _hudViewLogical;
    private TableHudViewManager _tableHudViewManager;
    private bool _isDisposed = false;
    /// <summary>
    /// Most recent HudData given to the view; profile and game-type switches rebuild from it.
    /// </summary>
    private HudData _lastHudData;
    public bool IsReplayer = false;
    /// <summary>
    /// Becomes true only after the view is built. Until then every new hand goes through CreateHud,
    /// and both update methods return at once.
    /// </summary>
    public bool IsHudCreated = false;
    /// <summary>
    /// Filled lazily by GetHandFromMessageProvider, which also uses this dictionary as its lock.
    /// </summary>
    private readonly Dictionary<SideSoftware, HandFromMessageManager> _prvDict = new Dictionary<SideSoftware, HandFromMessageManager>();
    public SessionAdvanced Log;

    public TableHudManager(IntPtr tableHwnd, Rooms room, IRegHelper regHelper)
    {
      TableHwnd = tableHwnd;
      Room = room;
      _regHelper = regHelper;
      _tableDynamicHandsFlow = new TableDynamicHandsFlow();
      // One log session per window handle; Dispose removes it.
      Log = LogSessions.GetTableSession(tableHwnd);
    }

    public void HandleDynamicMsg(DynamicMessagesSequence msg)
    {
      if (_isDisposed)
        return;
      Log.EnterMethod($"{nameof(TableHudManager)}.{nameof(HandleDynamicMsg)} {msg.IndexString}");
      Stopwatch watch = Stopwatch.StartNew();
      Hand hand = null;
      try
      {
        // If GetHand throws, hand stays null and the error branch below logs it. If Process
        // throws, the partly processed hand still goes on to HandleDynamicHand.
        hand = GetHandFromMessageProvider(msg.SideSoftware).GetHand(msg);
        hand.Process(_regHelper);
      }
      catch (Exception ex)
      {
        Log.LogException($"Exception in THM.{nameof(HandleDynamicMsg)}", ex);
      }
      if (hand != null)
      {
        HandleDynamicHand(hand);
      }
      else
      {
        Log.LogError($"hand in null in THM.{nameof(HandleDynamicMsg)}");
      }
      watch.Stop();
      Log.LeaveMethod($"{nameof(TableHudManager)}.{nameof(HandleDynamicMsg)} {msg.IndexString} {watch.ElapsedMilliseconds}ms");
    }

    public void HandleDynamicHand(Hand hand)
    {
      try
      {
        lock (_tableHudViewLocker)
        {
          Log.LogMessage($"Enter THM.{nameof(HandleDynamicHand)}.lock for #{hand.DynamicMessage?.IndexOverall}");
          // Checked inside the lock, so a Dispose that got the lock first is seen here.
          if (_isDisposed)
            return;
          if (hand.DynamicMessage == null)
            throw new ArgumentException("hand.DynamicMessage is null");
          if (hand.DynamicMessage.IndexOnTable < _lastProcessedMessageIndex)
          {
            Log.LogWarning($"Skipping messagesSequence because older sequence has been already processed\r\n" +
                                $"msg.IndexOnTable={hand.DynamicMessage.IndexOnTable}\r\n" +
                                $"_lastProcessedMessageIndex={_lastProcessedMessageIndex}\r\n" +
                                $"{hand.DynamicMessage}");
            return;
          }
          // The index is recorded before the filters below, so a sequence they ignore still moves
          // it forward.
          _lastProcessedMessageIndex = hand.DynamicMessage.IndexOnTable;

          // At zoom tables, no HUD change is made once the configured hero has folded.
          if (hand.IsZoom == true)
          {
            if (hand.HeroPlayerByConfig?.IsFolded == true)
              return;
          }
          //dont show hud on actions after hero has folded
          if (_tableDynamicHandsFlow.СurrentGamenumber == hand.GameNumber && _tableDynamicHandsFlow.IsHerosFoldHappened == true)
            return;

          // Feeds the flow object that the fold check above and ShowHudCondition both read.
          _tableDynamicHandsFlow.OnDynamicHandReceived(hand);

          // In this mode the HUD changes only when the hero is to act. In the initial state the
          // hero must be the first to act; otherwise the last action must pass the turn to the
          // hero.
          if (ConfigHudGeneral.I.UpdateHudOnlyOnHerosAction == true)
          {
            if (hand.IsInInitialState == true && hand.FirstPlayerToAct != hand.HeroPlayerByConfig)
              return;
            if (hand.IsInInitialState == false)
              if (hand.LastAction?.NextPlayerToAct != hand.HeroPlayerByConfig)
                return;
          }
          if (hand.HeroPlayerSitOuted != null)
            return;
          HudData hudData;
          // A new game gets a full rebuild, using start-of-hand data if no action has happened yet
          // and action data otherwise. The same game only updates the existing view, which does
          // nothing while no HUD exists.
          if (hand.GameNumber != _lastProcessedGameNumber)
          {
            hudData = hand.IsInInitialState
              ? HudDataHelper.GetHudDataOnHandStart(hand, HandSources.Dynamic, hand.HeroPlayer, Log, null)
              : HudDataHelper.GetHudDataOnActionInHand(hand, HandSources.Dynamic, hand.HeroPlayer, Log, null);
            if (hudData == null)
              return;
            hudData.TableHudManager = this;
            if (!IsHudCreated)
              CreateHud(hudData);
            else
              UpdateHudForNewHand(hudData);
          }
          else
          {
            HudData hudDataOnActionInHand = HudDataHelper.GetHudDataOnActionInHand(hand, HandSources.Dynamic, hand.HeroPlayer, Log, null);
            if (hudDataOnActionInHand == null)
              return;
            hudDataOnActionInHand.TableHudManager = this;
            UpdateHudForHand(hudDataOnActionInHand);
          }
          // Not reached when the HudData builders return null, so the game counts as new again on
          // its next message.
          _lastProcessedGameNumber = hand.GameNumber;
        }
      }
      catch (Exception e)
      {
        Log.LogException($"in {nameof(TableHudManager)}.{nameof(HandleDynamicHand)}", e);
      }
    }

    public void OnHandAutoImported(Hand hand)
    {
      Log.EnterMethod($"{nameof(TableHudManager)}.{nameof(OnHandAutoImported)}");
      lock (_tableHudViewLocker)
      {
        // The log session takes the table's name, except in the replayer.
        if (Log.Name != hand.TableName && String.IsNullOrWhiteSpace(hand.TableName) == false && IsReplayer == false)
          Log.Name = hand.TableName;
        Log.LogMessage($"Entered lock in {nameof(OnHandAutoImported)} hand#{hand.GameNumber}");
        if (_isDisposed)
        {
          Log.LeaveMethod($"{nameof(TableHudManager)}.{nameof(OnHandAutoImported)}");
          return;
        }
        // An imported hand is always shown as a new hand start; it does not touch the message
        // index or the game number used by the dynamic path.
        HudData hudData = HudDataHelper.GetHudDataOnHandStart(hand, HandSources.AutoImport, hand.HeroPlayer, Log, null);
        if (hudData == null)
        {
          Log.LeaveMethod($"{nameof(TableHudManager)}.{nameof(OnHandAutoImported)}");
          return;
        }
        hudData.TableHudManager = this;
        if (!IsHudCreated)
          CreateHud(hudData);
        else
          UpdateHudForNewHand(hudData);
      }
      Log.LeaveMethod($"{nameof(TableHudManager)}.{nameof(OnHandAutoImported)}");
    }

    public void CreateHud(HudData hudData)
    {
      if (hudData.Hand.TableName != null && hudData.Hand.TableName != Log.Name)
        Log.Name = hudData.Hand.TableName;
      Log.EnterMethod($"{nameof(TableHudManager)}.{nameof(CreateHud)} {hudData.Hand.DynamicMessage?.IndexString}");
      Log.IncCounter("CreateHud calls");
      // Stake limits are skipped when a trial is active or the hand comes from the replayer.
      if (!(LicenseProvider.TrialInfoAnswer?.TrialInfo(LicenseProvider.Decryptor).IsActive == true || hudData.HandSource == HandSources.Replayer))
      {
        Hand hand = hudData.Hand;
        SubscriptionInfo subscriptionInfo = LicenseProvider.LicenseInfoAnswer?.SubscriptionInfo(LicenseProvider.Decryptor);
        // Without an active, unexpired subscription the free limits apply, with amounts compared
        // after multiplying by 100. A 0.50 no-limit big blind gives 50 > 25 and is refused, while
        // a 13 buy-in gives 1300, which is not above 1300, and passes.
        if (subscriptionInfo == null || subscriptionInfo.IsActive == false || subscriptionInfo.DateEnds <= DateTime.Now)
        {
          if (hand.IsTourney == true && hand.TournamentInfo.BuyIn * 100 > 1300 || //allow only $13 buyin for free version
              hand.IsTourney == false && hand.IsLimit == true && hand.BBAmount * 100 > 200 ||
              hand.IsTourney == false && hand.IsLimit == false && hand.BBAmount * 100 > 25)
          {
            Log.LogWarning("Out of stakes : " + (string.IsNullOrWhiteSpace(hand.HHString) ? hand.TableTitle : hand.HHString));
            // IsHudCreated stays false, so the next new hand tries CreateHud again.
            _isOutOfStakes = true;
            Log.LeaveMethod($"{nameof(TableHudManager)}.{nameof(CreateHud)} {hudData.Hand.DynamicMessage?.IndexString}");
            return;
          }
        }
        else
        {
          // With a subscription, the same scaled amounts are compared against the subscription's
          // own three limits.
          if (hand.IsTourney == true && hand.TournamentInfo.BuyIn * 100 > subscriptionInfo.MaxBuyIn ||
              hand.IsTourney == false && hand.IsLimit == true && hand.BBAmount * 100 > subscriptionInfo.LimCashMaxBb ||
              hand.IsTourney == false && hand.IsLimit == false && hand.BBAmount * 100 > subscriptionInfo.NlCashMaxBb)
          {
            Log.LogWarning("Out of stakes : " + (string.IsNullOrWhiteSpace(hand.HHString) ? hand.TableTitle : hand.HH.GetStrokes().FirstOrDefault()));
            _isOutOfStakes = true;
            Log.LeaveMethod($"{nameof(TableHudManager)}.{nameof(CreateHud)} {hudData.Hand.DynamicMessage?.IndexString}");
            return;
          }
        }
      }

      // If the client area can't be read, nothing is built and the next new hand retries.
      Rect? tableArea = GetTableClientArea(hudData);
      if (tableArea != null)
      {
        Size hudAreaSize = GetHudSize(tableArea.Value);
        // With scaling on, the logical view is laid out against the fixed base table size instead
        // of the real client size.
        _hudViewLogical = new HudViewLogical(hudData, hudAreaSize, ConfigHudGeneral.I.EnableHudScaling ? HudScaleHelper.BaseTableSize : tableArea.Value.Size, this);
        _tableHudViewManager = new TableHudViewManager();
        _lastHudData = hudData;
        // The view is built on the UI dispatcher. Wait blocks this thread, which holds the lock
        // when called from the hand handlers, so IsHudCreated is set only once the view exists.
        DispatcherHelper.Invoke(() => _tableHudViewManager.Create(_hudViewLogical, hudData, Log), DispatcherPriority.Normal).Wait();
        IsHudCreated = true;
      }
      Log.LeaveMethod($"{nameof(TableHudManager)}.{nameof(CreateHud)} {hudData.Hand.DynamicMessage?.IndexString}");
    }

    public void UpdateHudForNewHand(HudData hudData)
    {
      Log.IncCounter("UpdateHudForNewHand calls");
      if (IsHudCreated == false)
        return;
      Rect? tableArea = GetTableClientArea(hudData);
      if (tableArea != null)
      {
        Size newAreaSize = GetHudSize(tableArea.Value);
        // Each new hand gets a fresh logical view sized from the current window, so a table
        // resized between hands is picked up.
        _hudViewLogical = new HudViewLogical(hudData, newAreaSize, ConfigHudGeneral.I.EnableHudScaling ? HudScaleHelper.BaseTableSize : tableArea.Value.Size, this);
        _lastHudData = hudData;
        // ShowHudCondition is passed as a callback, so the view manager decides when to evaluate
        // it.
        DispatcherHelper.Invoke(() => _tableHudViewManager.OnNewHandReceived(_hudViewLogical, hudData, () => ShowHudCondition(hudData)), DispatcherPriority.Normal).Wait();
      }
    }

    public void UpdateHudForHand(HudData hudData)
    {
      Log.IncCounter("UpdateHudForHand calls");
      if (IsHudCreated == false)
        return;
      // Within the same hand the logical view is updated in place, without re-reading the window
      // size.
      _hudViewLogical.Update(hudData);
      _lastHudData = hudData;
      DispatcherHelper.Invoke(() => _tableHudViewManager.OnHandUpdate(() => ShowHudCondition(hudData)), DispatcherPriority.Normal).Wait();
    }

    /// <summary>
    /// Returns true only when hero-action-only mode is off, the hand is dynamic and not the game
    /// the flow last received, the last action is not the hero's fold, and the source is not the
    /// replayer.
    /// </summary>
    private bool ShowHudCondition(HudData hudData)
    {
      if (ConfigHudGeneral.I.UpdateHudOnlyOnHerosAction == true)
        return false;
      if (hudData.Hand.GameNumber == _tableDynamicHandsFlow.GetLastHand()?.GameNumber || hudData.Hand.IsDynamic == false)
        return false;
      if (hudData.Hand.IsLastActionHerosFold() == true)
        return false;
      return hudData.HandSource != HandSources.Replayer;
    }

    /// <summary>
    /// On the first request for a side software, a manager is created with this room's hero-name,
    /// table-title and title-check helpers; later calls get that same instance.
    /// </summary>
    public HandFromMessageManager GetHandFromMessageProvider(SideSoftware sideSoftware)
    {
      var dict = _prvDict;
      lock (_prvDict)
      {
        if (dict.ContainsKey(sideSoftware) == false)
          dict.Add(sideSoftware,
            new HandFromMessageManager(Room, sideSoftware, HeronameProviderFactory.GetHeronameProvider(Room), TableTitleDataHelperFactory.GeTableTitleDataHelper(Room), VerifyTableTitleFactory.GetVerifyTableTitle(Room)));
        return dict[sideSoftware];
      }
    }

    /// <summary>
    /// Adds the configured gap on each side. For example, an 800x600 area with gaps 20 and 10 gives
    /// 840x620. With scaling on, the base table size stands in for the real one.
    /// </summary>
    private Size GetHudSize(Rect tableClientRectangle)
    {
      if (ConfigHudGeneral.I.EnableHudScaling)
      {
        return new Size(
          HudScaleHelper.BaseTableSize.Width + 2 * ConfigHudGeneral.I.HudAreaGapX,
          HudScaleHelper.BaseTableSize.Height + 2 * ConfigHudGeneral.I.HudAreaGapY);
      }
      return new Size(tableClientRectangle.Width + 2 * ConfigHudGeneral.I.HudAreaGapX,
        tableClientRectangle.Height + 2 * ConfigHudGeneral.I.HudAreaGapY);
    }

    /// <summary>
    /// Returns null and logs when the window area can't be read. For replayer hands, the rectangle
    /// loses the window's shadow margin and ExtentTop is applied with -30.
    /// </summary>
    private Rect? GetTableClientArea(HudData hudData)
    {
      Rect? rectangle = WinApiHelper.GetClientArea(hudData.TableHwnd);
      if (rectangle == null)
      {
        LogSessions.GetSession(hudData.Hand.TableName ?? "UnknownTableName")
          .LogWarning(
            "Can't show hud for table because WinApiHelper.GetWindowArea returned null in TableHudController.CreateHud");
        return null;
      }

      if (hudData.HandSource == HandSources.Replayer)
        rectangle = rectangle.Value.SubsctractMargin(MaterialWindow.ShadowMarginShift).ExtentTop(-30);
      return rectangle;
    }
    /// <summary>
    /// Makes the same adjustment, but decides by IsReplayer rather than by the hand source, and
    /// returns null without logging.
    /// </summary>
    public Rect? GetTableClientArea()
    {
      Rect? rectangle = WinApiHelper.GetClientArea(TableHwnd);
      if (rectangle == null)
        return null;

      if (IsReplayer)
        return rectangle.Value.SubsctractMargin(MaterialWindow.ShadowMarginShift).ExtentTop(-30);
      return rectangle.Value;
    }

    /// <summary>
    /// Stores the profile on the game type, sets RequiresProfilesDialog, saves the config and then
    /// redraws.
    /// </summary>
    public void OnProfileSwitched(GameTypeOption gameType, int profileId)
    {
      gameType.HudProfileId = profileId;
      ConfigGameTypes.I.RequiresProfilesDialog = true;
      ConfigGameTypes.I.Save();
      PerformHudActionsAfterProfileUpdate(gameType, profileId);
    }

    public void OnGameTypeSwitched(GameTypeOption gameType, int profileId)
    {
      // A game type is put at the front of the recent list only if it is not already there;
      // existing entries keep their place.
      if (Enumerable.Any(ConfigGameTypes.I.PreviousGameTypesInHud, x => x.Equals(gameType)) == false)
        ConfigGameTypes.I.PreviousGameTypesInHud.InsertAndRefresh(0, gameType);
      ConfigGameTypes.I.Save();
      PerformHudActionsAfterProfileUpdate(gameType, profileId);
    }

    private void PerformHudActionsAfterProfileUpdate(GameTypeOption gameType, int profileId)
    {
      // Before the first hand is shown (_lastHudData is set only by CreateHud and the update
      // methods) the choice waits for the next hand. The last hand is rebuilt with the chosen game
      // type and profile, keeping its source and preferred seat; a game type with no profile
      // chosen takes the one ProfileForGametypeProvider gives it.
      if (_lastHudData == null)
        return;
      // The two branches differ only in which builder is used, matching whether the last HUD
      // showed a hand start or an action.
      if (_lastHudData.IsInitialHandState)
      {
        HudData hudData = HudDataHelper.GetHudDataOnHandStart(_lastHudData.Hand, _lastHudData.HandSource, _lastHudData.PlayerOnPrefferedSeat, Log, null);
        if (hudData == null)
          return;
        hudData.GameTypeOption = gameType;
        // If GetEntity finds no profile for the id, the game type's default profile is used; that
        // profile's Id then picks the popup proxy.
        hudData.HudProfile = profileId.GetEntity<HudProfile>() ?? HudDataHelper.ProfileForGametypeProvider.GetHudProfile(gameType.GameType);
        hudData.HudPopupProxy = Workflow.Get<HudProfileProxyProvider>().GetProxy(hudData.HudProfile.Id);
        hudData.TableHudManager = this;
        // This runs outside the hand lock and goes through the new-hand path, so the view is fully
        // rebuilt.
        UpdateHudForNewHand(hudData);
      }
      else
      {
        HudData hudData = HudDataHelper.GetHudDataOnActionInHand(_lastHudData.Hand, _lastHudData.HandSource, _lastHudData.PlayerOnPrefferedSeat, Log, null);
        if (hudData == null)
          return;
        hudData.GameTypeOption = gameType;
        hudData.HudProfile = profileId.GetEntity<HudProfile>() ?? HudDataHelper.ProfileForGametypeProvider.GetHudProfile(gameType.GameType);
        hudData.HudPopupProxy = Workflow.Get<HudProfileProxyProvider>().GetProxy(hudData.HudProfile.Id);
        hudData.TableHudManager = this;
        UpdateHudForNewHand(hudData);
      }
    }

    public void Dispose()
    {
      // Under the same lock as the hand handlers, so a hand already being handled finishes first
      // and every later one sees _isDisposed and stops. While waiting, a dispatcher thread keeps
      // processing its queue so a handler that waits on it can finish.
      Dispatcher currentDispatcher = Dispatcher.FromThread(Thread.CurrentThread);
      while (!Monitor.TryEnter(_tableHudViewLocker, 10))
        currentDispatcher?.Invoke(DispatcherPriority.Background, new Action(() => { }));
      try
      {
        // A second Dispose returns here and skips the view disposal below.
        if (_isDisposed == true) 
          return;
        _isDisposed = true;
        //logging
        if (Log != null)
          LogSessions.RemoveSession(Log);
      }
      finally
      {
        Monitor.Exit(_tableHudViewLocker);
      }
      // The view is disposed after the lock is released. When an operation is returned it is
      // waited on, so Dispose returns only after the view is gone.
      DispatcherOperation dispatcherOperation = DispatcherHelper.InvokeIfNotSTA(DisposeInSTA, DispatcherPriority.Normal);
      if (dispatcherOperation != null)
      {
        dispatcherOperation.Wait();
      }
    }

    private void DisposeInSTA()
    {
      // The view manager is null when no HUD was ever created.
      _tableHudViewManager?.Dispose();
    }
  }
}
