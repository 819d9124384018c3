/*
 * Folds each imported hand into per-player statistics held in a shared PsdCache. HandleHand runs
 * the stats work only for non-Omaha hands the license covers. For those, it gets per-player filter
 * hit data from BuildStatsDataHelper and writes that data, hand counts, winnings and report rows
 * into each player's cached statistics under a lock on that object. When the configured hero is
 * among the players, hero-versus-opponent data also goes into the other players' statistics. Every
 * hand then updates the highest imported id and may store a new hero name, and licensed tournament
 * hands reach the tournament repository. SaveProgress adds HandsBuiltCount to a database counter
 * and resets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using ClientServerCommon;
using ZenreVex.Model;
using ZenreVex.DataModel;
using ZenreVex.ParseAndProcess;
using ZenreVex.Config;
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Poker;

namespace ZenreVex.Import
{   
	public class BuildStatsHelper
	{
        /// <summary>
        /// Static, so all instances share it; it is fetched and decrypted on the first license
        /// check, and reused once it is non-null.
        /// </summary>
        private static TrialInfo _trialInfoAnswer;
        /// <summary>
        /// Same caching rule as the trial answer: once non-null it is reused for every later hand
        /// in any instance.
        /// </summary>
        private static SubscriptionInfo _licenseInfoAnswer;
        /// <summary>
        /// Each player's entry is locked before it is changed, so threads handling different hands
        /// never interleave updates to one player.
        /// </summary>
        public readonly PsdCache PsdCache;

        private readonly IUnbuiltHandsProvider _unbuiltHandsProvider;
        private BuildStatsDataHelper _buildStatsDataHelper;
        private PreparedFiltersRepository _preparedFiltersRepository;
        private PlayersBaseStatsRepository _playersBaseStatsRepository;
        private TournamentInfoRepository _tournamentInfoRepository;

        /// <summary>
        /// Raised for every hand passed to HandleHand, even when the stats work is skipped;
        /// SaveProgress treats a value above zero as proof that something was imported.
        /// </summary>
        public int MaxImportedHandId = 0;
        /// <summary>
        /// This class only reads and resets the count; SaveProgress adds it to the stored total.
        /// </summary>
        public int HandsBuiltCount = 0;
        /// <summary>
        /// Static lock shared by every instance, guarding the read-compare-write of the hero name
        /// config.
        /// </summary>
        private static readonly object HandleHandLockObject = new object();

        public BuildStatsHelper(PsdCache psdCache)
        {
            PsdCache = psdCache;
            _unbuiltHandsProvider = Workflow.Get<IUnbuiltHandsProvider>();
            _buildStatsDataHelper = new BuildStatsDataHelper();
            _preparedFiltersRepository = Workflow.Get<PreparedFiltersRepository>();
            _playersBaseStatsRepository = Workflow.Get<PlayersBaseStatsRepository>();
            _tournamentInfoRepository = Workflow.Get<TournamentInfoRepository>();
        }

	    /// <summary>
	    /// updateCachedDatas also refreshes the cached filter data and publishes PsdChanged events.
	    /// markPsdAsChangedByAutoImport flags every touched player. Any failure is rethrown as a
	    /// HandHandlingException.
	    /// </summary>
	    public void HandleHand(Hand hand, bool updateCachedDatas = false, bool markPsdAsChangedByAutoImport = false)
		{
	        try
	        {
                FilterStatData filterStatData, herofilterStatData;

                // Computed once and reused near the end to decide whether the tournament
                // repository hears about the hand.
                bool handHitsLicense = HandHitsLicense(hand);

                if (handHitsLicense && !hand.IsOmaha)
                {
                    // Filters and filter groups are prepared per game type, so each hand is
                    // checked only against those that apply to its game.
                    IEnumerable<FilterCheckProxy> filtersToImport = _preparedFiltersRepository.GetFiltersToImport(hand.GameType);
                    IEnumerable<FilterGroupProxy> filterGroupsToImport = _preparedFiltersRepository.GetFilterGroupsToImport(hand.GameType);

                    BuildStatsHandData result = _buildStatsDataHelper.GetBuildStatsHandData(hand, filterGroupsToImport, filtersToImport);

                    // A null result means no per-player data, but the id tracking and hero name
                    // steps below still run.
                    if (result != null)
                    {
                        foreach (var playerCheckData in result.PlayerDatas)
                        {
                            var psd = PsdCache.GetItem(playerCheckData.Player);

                            lock (psd)
                            {
                                foreach (var filterCheckProxyIdToCheckFilterData in playerCheckData.FilterDatas)
                                {
                                    // One stat entry per filter id and game type option pair; it
                                    // is created the first time that pair is seen for this player.
                                    filterStatData =
                                        psd.GetFilterStatDataOrCreate(filterCheckProxyIdToCheckFilterData.Key,
                                        hand.GameTypeOption.Id);
                                    psd.UpdateFilterStat(filterStatData, filterCheckProxyIdToCheckFilterData.Value);

                                    if (updateCachedDatas)
                                        psd.UpdateCachedFilterStatData(filterCheckProxyIdToCheckFilterData.Key,
                                         hand.GameTypeOption.Id, filterCheckProxyIdToCheckFilterData.Value);
                                }

                                // Winnings are counted in big blinds: an AmountWon of 5 with a
                                // BBAmount of 0.5 adds 10.
                                psd.GetGameTypeDateOrCreate(hand.GameTypeOption.Id)
                                    .IncrementHandsCount().IncrementAmountWon(playerCheckData.AmountWon / hand.BBAmount);

                                psd.TotalHandsCount++;

                                if (markPsdAsChangedByAutoImport)
                                    psd.IsChangedByAutoImport = true;

                                // Players with no filter hits get no event, since the event
                                // carries only the changed filter ids.
                                if (updateCachedDatas && playerCheckData.FilterDatas.Count > 0)
                                {
                                    Workflow.EventAggregator.GetEvent<DataView.PsdChanged>().Publish(new DataView.PsdChangedEventArgs()
                                        {
                                            GameTypeOption = hand.GameTypeOption,
                                            Psd = psd,
                                            Player = psd.Player,
                                            ChangedFiltersIds = playerCheckData.FilterDatas.Keys.ToList(),
                                            GameType = hand.GameType
                                        });
                                }

                                // Finds the hand's own player record by nickname, since the report
                                // row and winnings read fields the check data lacks.
                                var playerInHand = hand.GetPlayer(playerCheckData.Player.Nickname);

                                psd.Add(ReportHandData.FromHand(hand, playerInHand, hand.IdInDatabase, _playersBaseStatsRepository));

                                // Cash hands add money in the main currency and in big blinds;
                                // all-in EV is the amount won plus AllInEvDiff, so 4 won with a
                                // diff of -1 gives 3.
                                if (!hand.IsTourney)
                                    psd.IncrementCashWinData(new PlayerStatisticsWinData
                                    {
                                        NetWon = playerInHand.AmountWonInHand.ConvertCurrencies(hand.Currency, ConfigCurrencies.I.MainCurrency),
                                        AllinEv = (playerInHand.AmountWonInHand + playerInHand.AllInEvDiff).ConvertCurrencies(hand.Currency, ConfigCurrencies.I.MainCurrency),
                                        NetWonInBB = playerInHand.AmountWonInHand / hand.BBAmount,
                                        AllinEvInBB = (playerInHand.AmountWonInHand + playerInHand.AllInEvDiff) / hand.BBAmount,
                                        NetWonFromHero = playerInHand.AmountWonFromHero.ConvertCurrencies(hand.Currency, ConfigCurrencies.I.MainCurrency),
                                        HandsCount = 1
                                    });
                                else
                                {
                                    // Tournament hands add to the hands count only; money changes
                                    // come from rebuys, bounties and finishing.
                                    psd.WinnningsSummary.TournamentsWinData.HandsCount += 1;

                                    if (playerInHand.TournamentInfo.DidRebuy)
                                    {
                                        psd.TournamentSummaries.IncrementRebuys(hand.TournamentInfo.TournamentId, playerInHand.TournamentInfo.RebuysCount);
                                        psd.WinnningsSummary.TournamentsWinData.OnDidRebuy(hand.TournamentInfo.BuyInWithRake);
                                    }

                                    if (playerInHand.TournamentInfo.Bounty > 0)
                                    {
                                        psd.WinnningsSummary.TournamentsWinData.AddBounty(playerInHand.TournamentInfo.Bounty, hand.TournamentInfo.BuyInWithRake);
                                        psd.TournamentSummaries.UpdateSummary(hand.TournamentInfo.TournamentId, 0, 0, playerInHand.TournamentInfo.Bounty);
                                    }

                                    if (playerInHand.TournamentInfo.LeftTournament)
                                    {
                                        // For play-money tournaments in points the buy-in passed
                                        // is 0, so only the prize counts.
                                        psd.WinnningsSummary.TournamentsWinData.OnFinishedTournament(playerInHand.TournamentInfo.Prize, hand.TournamentInfo.Currency == Currencies.Points ? 0 : hand.TournamentInfo.BuyInWithRake);
                                        // A player who left with no known place is recorded with
                                        // place 0.
                                        psd.TournamentSummaries.UpdateSummary(hand.TournamentInfo.TournamentId, playerInHand.TournamentInfo.Prize, playerInHand.TournamentInfo.Place ?? 0, 0);
                                    }

                                    psd.TournamentSummaries.UpdateHandsCountAndDates(hand);
                                }
                            }

                            // When this player is the configured hero, every other player at the
                            // table also gets hero-versus-opponent data, changed under that
                            // player's psd lock.
                            if (playerCheckData.Player.Nickname == hand.HeroPlayerByConfig?.Nickname)
                            {
                                // Only players other than the configured hero get entries here.
                                foreach (var playerNickname in
                                    hand.Players.Select(x => x.Nickname).NotEqual(hand.HeroPlayerByConfig.Nickname))
                                {
                                    // Reuses the psd variable for the opponent's entry; the key
                                    // pairs the nickname with the hand's room.
                                    psd = PsdCache.GetItem(playerNickname.ToNicknameRoom(hand.Room));
                                    lock (psd)
                                    {
                                        // Only filter hits marked as having an opponent case are
                                        // copied to the opponents.
                                        foreach (var filterCheckProxyIdToCheckFilterData in
                                            playerCheckData.FilterDatas.Where(x => x.Value.HitCaseOpp.Opp))
                                        {
                                            herofilterStatData = psd.GetHerosFilterStatDataOrCreate(
                                                filterCheckProxyIdToCheckFilterData.Key,
                                                hand.GameTypeOption.Id);

                                            // The lambda sets IsVsHero only when there is a hit
                                            // action, and either its previous non-fold action came
                                            // from this opponent or the opponent is among the
                                            // villains left in the hand.
                                            psd.UpdateFilterStat(herofilterStatData, filterCheckProxyIdToCheckFilterData.Value.Do(x => x.IsVsHero = x.HitedAction != null && (x.HitedAction.PreviousNonFoldAction?.Nickname == playerNickname || x.HitedAction.VillainsLeftInHand.Contains(playerNickname))));

                                            if (updateCachedDatas)
                                                psd.UpdateCachedHerosFilterStatData(filterCheckProxyIdToCheckFilterData.Key, hand.GameTypeOption.Id, filterCheckProxyIdToCheckFilterData.Value);
                                        }

                                        // The hero's result in big blinds goes into each
                                        // opponent's hero-specific game type data.
                                        psd.GetHerosGameTypeDateOrCreate(hand.GameTypeOption.Id).IncrementHandsCount().IncrementAmountWon(playerCheckData.AmountWon / hand.BBAmount);
                                    }
                                }
                            }
                        }
                    }
                }

                // Runs for every hand, licensed or not.
                MaxImportedHandId = Math.Max(MaxImportedHandId, hand.IdInDatabase);

                // A new hero name for the room is saved right away, so the config always holds the
                // name from the latest hand; one worker at a time writes the file.
                lock (HandleHandLockObject)
                {
                    // A hand with no hero name never clears the stored one.
                    if (hand.Heroname != null && hand.Heroname != ConfigHeronames.I.GetHeroname(hand.Room))
                    {
                        ConfigHeronames.I.SetHeroname(hand.Room, hand.Heroname);
                        ConfigHeronames.I.Save();
                    }
                }

                // Unlike the stats work, this runs for Omaha tournament hands too, as long as the
                // license covers them.
                if (hand.IsTourney && handHitsLicense)
                    _tournamentInfoRepository.OnHandImported(hand);
	        }
	        catch (Exception ex)
	        {
	            // The wrapper keeps the hand with the error, so the log and the caller can tell
	            // which hand failed.
	            var handHandlingException = new HandHandlingException(hand, ex);
	            LogSessions.Import.LogExceptionUnique("in BuildStratsHelper.Handlehand", handHandlingException);
	            throw handHandlingException;
	        }
        }

	    public void SaveProgress()
	    {
	        // With no hand imported, the count is kept and nothing is written.
	        if (MaxImportedHandId <= 0) return;

	        DatabaseService.IncrementValue(DatabaseService.BuiltHandsCountKey, HandsBuiltCount);
            HandsBuiltCount = 0;
	    }

	    private static bool HandHitsLicense(Hand hand)
	    {
	        // The decryptor is null when no IEncryptedMessageSender is registered, and that null
	        // is passed on to the answer decryption.
	        var decryptor = Workflow.Get<IEncryptedMessageSender>()?.Decryptor;

	        return LicenseProvider.Hits(hand,
	            _trialInfoAnswer ?? (_trialInfoAnswer = LicenseProvider.TrialInfoAnswer?.TrialInfo(decryptor)),
	            _licenseInfoAnswer ?? (_licenseInfoAnswer = LicenseProvider.LicenseInfoAnswer?.SubscriptionInfo(decryptor)));
	    }
    }
}
