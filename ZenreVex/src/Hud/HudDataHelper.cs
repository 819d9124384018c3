/*
 * Builds the HudData snapshots that drive the HUD for a hand. At hand start it builds one without
 * per-player display data. After actions it builds one that runs the HUD profile's display filters
 * against the hand and records, per nickname, which filters each player hit. Both methods resolve
 * a HudProfile from the game type when none is passed, log a warning and return null if it is
 * still missing. Both take the preferred seat from the caller or fall back to the hero, then to
 * the sat-out hero. The providers come from Workflow in the static constructor, so they must be
 * registered before the class is first used.
 */
namespace ZenreVex.Hud
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using global::Common;
    using Gurock.SmartInspect;
    using Model;
    using ParseAndProcess;

    public class HudDataHelper
    {
        private static readonly HudProfileProxyProvider hudProfileProxyProvider;

        private static readonly FilterCheckProxyProvider filterProxyProvider;

        /// <summary>
        /// Public and mutable, so callers can replace the provider fetched by the static
        /// constructor. Both methods read it on every call.
        /// </summary>
        public static IProfileForGametypeProvider ProfileForGametypeProvider;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HudData GetHudDataOnHandStart(Hand hand, HandSources handSource, PlayerInHand playerOnPrefferedSeat, SessionAdvanced logSes, HudProfile hudProfile = null)
        {
            if (hudProfile == null)
                hudProfile = ProfileForGametypeProvider.GetHudProfile(hand.GameType);

            // Without a profile there is nothing to display, so callers get null instead of
            // HudData.
            if (hudProfile == null)
            {
                logSes.LogErrorUnqiue("HudProfile for GameTypeOption = {0} is null in the ReplayerHudController.OnHandStateChanged", null, Level.Warning);
                return null;
            }

            // At hand start no actions have been evaluated, so IsInitialHandState is true and
            // there is no per-player display data or filter hit map.
            return new HudData()
            {
                Hand = hand,
                GameTypeOption = hand.GameTypeOption,
                IsInitialHandState = true,
                HandSource = handSource,
                HudProfile = hudProfile,
                TableHwnd = hand.TableHwnd,
                TableName = hand.TableName,
                PlayerDynamicDisplayDatas = null,
                PlayerOnPrefferedSeat = playerOnPrefferedSeat ?? hand.HeroPlayer ?? hand.HeroPlayerSitOuted,
                HudPopupProxy = hudProfileProxyProvider.GetProxy(hudProfile.Id),
                MainPopupProfile = ProfileForGametypeProvider.GetPopupProfile(hand.GameType),
                DynamicMessage = hand.DynamicMessage
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HudData GetHudDataOnActionInHand(Hand hand, HandSources handSource, PlayerInHand playerOnPrefferedSeat, SessionAdvanced logSes, HudProfile hudProfile = null)
        {
            // Action-time data requires a real window handle. A zero handle throws, unlike a
            // missing profile, which returns null.
            if (hand.TableHwnd == System.IntPtr.Zero)
                throw new System.InvalidOperationException("hand.TableHwnd can't be zero");

            if (hudProfile == null)
                hudProfile = ProfileForGametypeProvider.GetHudProfile(hand.GameType);

            if (hudProfile == null)
            {
                logSes.LogErrorUnqiue("HudProfile for GameTypeOption = {0} is null in the ReplayerHudController.OnHandStateChanged", null, Level.Warning);
                return null;
            }

            // If no proxy exists for the profile, no filters are checked and playersHitedFilters
            // stays empty.
            var hudPopupProxy = hudProfileProxyProvider.GetProxy(hudProfile.Id);

            var handAnalyzer = new HandAnalyzer(hand, new ActionHitsRanges());

            var playersHitedFilters = new Dictionary<string, List<int>>();

            if (hudPopupProxy != null)
                foreach (var filterCheckProxy in hudPopupProxy.DisplayFiltersProxies)
                {
                    // Each matching nickname collects this filter's BaseFilter Id, so a player
                    // matching filters 3 and 7 ends up with the list [3, 7].
                    var playerNames = handAnalyzer.CheckCases(filterCheckProxy);

                    if (playerNames != null)
                        playerNames.ForEach(x => playersHitedFilters.AddOrAddToList(x, filterCheckProxy.BaseFilter.Id));
                }

            // Each player's display data gets the filter ids looked up by that player's nickname.
            return new HudData
            {
                Hand = hand,
                HandSource = handSource,
                HudProfile = hudProfile,
                GameTypeOption = hand.GameTypeOption,
                TableHwnd = hand.TableHwnd,
                TableName = hand.TableName,
                PlayerDynamicDisplayDatas = hand.Players.Select(x => PlayerDynamicDisplayDataHelper.GetData(hand, x, playersHitedFilters.GetValue(x.Nickname))).ToList(),
                PlayerOnPrefferedSeat = playerOnPrefferedSeat ?? hand.HeroPlayer ?? hand.HeroPlayerSitOuted,
                HudPopupProxy = hudPopupProxy,
                MainPopupProfile = ProfileForGametypeProvider.GetPopupProfile(hand.GameType),
                PlayersHitedFilters = playersHitedFilters,
                DynamicMessage = hand.DynamicMessage
            };
        }

        #region Static constructor

        /// <summary>
        /// Runs once before either method, so later changes to Workflow registrations don't affect
        /// the two private providers.
        /// </summary>
        static HudDataHelper()
        {
            hudProfileProxyProvider = Workflow.Get<HudProfileProxyProvider>();
            filterProxyProvider = Workflow.Get<FilterCheckProxyProvider>();
            ProfileForGametypeProvider = Workflow.Get<IProfileForGametypeProvider>();
        }

        #endregion
    }
}
