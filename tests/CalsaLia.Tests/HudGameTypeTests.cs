using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Common;
using Common.ObjectCopier;
using Gurock.SmartInspect;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Hud;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using Xunit;

namespace CalsaLia.Tests
{
    // The HUD windows, the HUD menu, the switch dialog and the HUD deltas need WPF; these are the
    // game types of the hands under them, and the auto-import.
    public class HudGameTypeTests
    {
        /// <summary>
        /// F separates the message fields, P the player entries and V the values inside a player
        /// entry.
        /// </summary>
        private const char F = (char)31, P = (char)30, V = (char)29;

        private class Heroname : IHeronameProvider
        {
            public string GetHeroname() => "Hero";
        }

        /// <summary>
        /// The game types as a fresh install reads them from the working directory.
        /// </summary>
        private static ConfigGameTypes FreshGameTypes()
        {
            // Clearing the private static config field makes ConfigGameTypes.I load afresh, so a
            // test's changes to the game types do not reach the next test.
            typeof(ConfigGameTypes).GetField("config", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            return ConfigGameTypes.I;
        }

        private static Hand HandFromMessages(long game, string tableTitle)
        {
            // Table handle 4243, blinds 50 and 100 and table size 6, with three players of 1500
            // each.
            var start = DynamicMessageParser.Parse($"StartHand{F}{game}{F}4243{F}50{F}100{F}0{F}6{F}0{V}Alice{V}1500{V}2{V}1{P}1{V}Bob{V}1500{V}1{V}1{P}2{V}Hero{V}1500{V}0{V}1", SideSoftware.WPNTools);
            var builder = new HandFromMessageManager(Rooms.WinningPokerNetwork, SideSoftware.WPNTools, new Heroname(),
                TableTitleDataHelperFactory.GeTableTitleDataHelper(Rooms.WinningPokerNetwork), VerifyTableTitleFactory.GetVerifyTableTitle(Rooms.WinningPokerNetwork));
            // Apart from the game number, the table title is all that tells the cash and
            // tournament hands below apart.
            var hand = builder.GetHand(new DynamicMessagesSequence(start, null, SideSoftware.WPNTools) { TableTitle = tableTitle });
            hand.Process(null);
            return hand;
        }

        [Fact]
        public void ACashAndATournamentHandFromMessagesGetTheirOwnGameTypeAndHudProfile()
        {
            using var dir = new TempDirectory();
            var gameTypes = FreshGameTypes();
            // A fresh install has two game types: id 1 for cash, id 2 for tournaments.
            Assert.Equal(new[] { (1, true, false), (2, false, true) }, gameTypes.GameTypes.Select(x => (x.Id, x.GameType.IsCash, x.GameType.IsTourney)));

            // The user makes two HUD profiles in the HUD editor and takes the second for
            // tournaments; cash keeps none chosen.
            Workflow.RegisterInstance(new Repository<HudProfile>(new SaveLoadObjectProto(), "HudProfiles", ".hud", ""));
            var factory = new Factory<HudProfile>(new ObjectCopierProto(), false);
            var first = factory.CreateObject();
            var second = factory.CreateObject();
            // Only the tournament type gets a chosen profile. The cash type has none, so it falls
            // back to the first profile made.
            gameTypes.GameTypes[1].HudProfileId = second.Id;
            Workflow.RegisterInstance(new HudProfileProxyProvider());
            Workflow.RegisterInstance(new FilterCheckProxyProvider());
            Workflow.RegisterInstance<IProfileForGametypeProvider>(new ProfilesForGametypeProvider());
            // HudDataHelper keeps its provider in a static property, which is set here from the
            // registered instance.
            HudDataHelper.ProfileForGametypeProvider = Workflow.Get<IProfileForGametypeProvider>();
            var log = new SessionAdvanced(SiAuto.Si, "Hud", null);

            var cash = HudDataHelper.GetHudDataOnHandStart(HandFromMessages(16001, "Nickelodeon [NL] (6 Max) - Hero"), HandSources.Dynamic, null, log);
            var tourney = HudDataHelper.GetHudDataOnHandStart(HandFromMessages(16002, "Sunday Special [NL] - Table 3 - Hero"), HandSources.Dynamic, null, log);

            // Each hand gets the game type its title fits and that type's HUD profile.
            Assert.Equal((1, first.Id), (cash.GameTypeOption.Id, cash.HudProfile.Id));
            Assert.Equal((2, second.Id), (tourney.GameTypeOption.Id, tourney.HudProfile.Id));
            // Resets again so the profile ids set here do not reach later tests.
            FreshGameTypes();
        }

        // A HUD item's popup shows the popup profile of the hand's game type; a game type with
        // none chosen takes the first one.
        [Fact]
        public void EveryGameTypeGetsAPopupProfile()
        {
            using var dir = new TempDirectory();
            var gameTypes = FreshGameTypes();
            // As ModelModule registers them; its telemetry needs WPF.
            Workflow.RegisterInstance(new Repository<PopupProfile>(new SaveLoadObjectProto(), PathsProvider.GetAbsoluteDir<PopupProfile>(), PathsProvider.PopupProfileExtension, PathsProvider.BinDirectory));
            var factory = new PopupProfileFactory(new ObjectCopierProto(), false);
            Workflow.RegisterInstance<IProfileForGametypeProvider>(new ProfilesForGametypeProvider());
            var first = factory.CreateObject();
            var second = factory.CreateObject();
            // The first game type keeps none chosen and so takes the first popup profile.
            gameTypes.GameTypes[1].PopupProfileId = second.Id;

            var provider = Workflow.Get<IProfileForGametypeProvider>();
            Assert.Equal((first.Id, second.Id), (provider.GetPopupProfile(gameTypes.GameTypes[0].GameType).Id, provider.GetPopupProfile(gameTypes.GameTypes[1].GameType).Id));
            FreshGameTypes();
        }

        [Fact]
        public void HandsOfFilesAreBuiltUnderTheGameTypeTheyFit()
        {
            using var dir = new TempDirectory();
            using var db = new TestDatabase();
            FreshGameTypes();
            // One cash and one tournament file. Hero's stats count one hand under game type 1 and
            // two under game type 2.
            var (_, cache) = TestDatabase.ImportAndBuild("pacific_cash.txt", "pacific_tourney.txt");

            var hero = cache.GetPsd("Hero".ToNicknameRoom(Rooms.Pacific));
            Assert.Equal((1, 2), (hero.GetGameTypeData(1)?.HandsCount, hero.GetGameTypeData(2)?.HandsCount));
            FreshGameTypes();
        }

        // The kinds the game type rule asks are in the table's name, before the player's.
        [Fact]
        public void AWpnTableTitleGivesTheKindsInItsName()
        {
            var helper = TableTitleDataHelperFactory.GeTableTitleDataHelper(Rooms.WinningPokerNetwork);
            // "Cap" and "Fixed" in the title set IsCap and IsLimit. The text after " - " is the
            // player's name and is left out of the table name.
            var cap = helper.GetData("Nickelodeon [NL] Cap (6 Max)");
            var limit = helper.GetData("newsplash4 [NL] Fixed - Hero");

            Assert.Equal(("Nickelodeon [NL] Cap (6 Max)", true, false), (cap.TableName, cap.IsCap, cap.IsLimit));
            Assert.Equal(("newsplash4 [NL] Fixed", false, true), (limit.TableName, limit.IsCap, limit.IsLimit));
        }

        [Fact]
        public void TheGameTypeRuleAsksOnlyWhatItsFlagsAndRangesSay()
        {
            var hand = HandFromMessages(16003, "Nickelodeon [NL] (6 Max) - Hero");

            // A default GameType sets no flags or ranges, so it fits this hand.
            Assert.True(new GameType().Fits(hand));
            // Ranges include both ends: 3-3 players and a big blind of 100-100 still fit the
            // three-handed 50/100 hand.
            Assert.True(new GameType { IsCash = true, IsNoLimit = true, PlayersInHandRange = new ZenreVex.Common.Range(3, 3), BBAmountRange = new ZenreVex.Common.Range(100, 100) }.Fits(hand));
            Assert.False(new GameType { IsTourney = true }.Fits(hand));
            Assert.False(new GameType { IsLimit = true }.Fits(hand));
            Assert.False(new GameType { IsZoom = true }.Fits(hand));
            Assert.False(new GameType { IsCap = true }.Fits(hand));
            Assert.False(new GameType { PlayersInHandRange = new ZenreVex.Common.Range(4, 6) }.Fits(hand));
            Assert.False(new GameType { BBAmountRange = new ZenreVex.Common.Range(0, 50) }.Fits(hand));
        }

        [Fact]
        public void AutoImportArchivesTheFilesItImported()
        {
            using var dir = new TempDirectory();
            using var db = new TestDatabase();
            FreshGameTypes();
            TestDatabase.RegisterStatsBuildServices();
            Workflow.RegisterInstance<IUnbuiltHandsProvider>(new UnbuiltHandsProvider());
            Workflow.RegisterInstance(new PsdCache());
            Workflow.RegisterInstance(new ImportStateProvider());
            var watched = Directory.CreateDirectory(Path.Combine(dir.Path, "hands")).FullName;
            var archived = Path.Combine(dir.Path, "archive", "pacific_cash.txt");
            // Archiving goes to its own folder, so the test can wait for the file to be moved
            // there.
            var config = ConfigAutoImport.I;
            (config.AutoImportFolders, config.EnableArchive, config.ArchiveDirectory) = (new List<string> { watched }, true, Path.Combine(dir.Path, "archive"));
            try
            {
                // Constructing the worker is enough to start watching. The file is copied in only
                // after that.
                new AutoImportWorker();
                File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", "pacific_cash.txt"), Path.Combine(watched, "pacific_cash.txt"));
                // Polls up to 100 times every 200 ms, 20 seconds in all, before the asserts.
                for (var i = 0; i < 100 && !File.Exists(archived); i++)
                    Thread.Sleep(200);

                Assert.True(File.Exists(archived));
                Assert.False(File.Exists(Path.Combine(watched, "pacific_cash.txt")));
                Assert.Equal(1, db.Count("SELECT count(*) FROM hands WHERE is_built"));
            }
            finally
            {
                (config.AutoImportFolders, config.EnableArchive, config.ArchiveDirectory) = (new List<string>(), false, null);
                // The cleared settings are saved so that this test's watched folder is not loaded
                // by a later run.
                config.Save();
                FreshGameTypes();
            }
        }
    }
}
