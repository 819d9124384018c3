using System.IO;
using System.Linq;
using Common;
using Common.ObjectCopier;
using LockConfig;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;
using ZenreVex.Poker;
using Xunit;

namespace CalsaLia.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Writes an entity straight to disk under its type's folder, without a repository. A given
        /// file name is taken relative to that folder. Otherwise the id and extension are used, so
        /// a Filter with id 9 becomes "9.flt".
        /// </summary>
        private static T Save<T>(T entity, string file = null) where T : MultiEntity
        {
            new SaveLoadObjectProto().SaveObject(Path.Combine(PathsProvider.GetAbsoluteDir<T>(), file ?? entity.Id + PathsProvider.GetExtension<T>()), entity);
            return entity;
        }

        // LockConfigHelper.LockConfig first registers the WPF geometry types with protobuf, which
        // can't load here; these are the steps of the lock job that run without WPF.
        [Fact]
        public void LockDialogAsksForIdsWithoutSpacesBeforeItLocks()
        {
            // A single space counts as an empty title.
            var vm = new LockDialogViewModel { PackId = "pack one", PackTitle = " ", AuthorId = "me" };

            Assert.Equal("Contains spaces", vm[nameof(vm.PackId)]);
            Assert.Equal("Can not be empty", vm[nameof(vm.PackTitle)]);
            Assert.Null(vm[nameof(vm.AuthorId)]);
            // Ids with spaces and a blank title show errors but leave the command enabled. Only
            // the missing author disables it.
            Assert.True(vm.LockCommand.CanExecute(null));
            vm.AuthorId = null;
            Assert.False(vm.LockCommand.CanExecute(null));
        }

        [Fact]
        public void LockedFilesKeepTheirFolderLayoutUnderThePackWithTheLockedExtension()
        {
            // The source lies in a subfolder, and that subfolder must reappear under the pack.
            var source = PathsProvider.GetAbsoluteDir<Filter>() + Path.DirectorySeparatorChar + "sub" + Path.DirectorySeparatorChar + "12.flt";

            var locked = LockConfigHelper.GetEncryptedFileName<Filter>(source, "/out/Pack[me_p1]/Filters");

            Assert.Equal("/out/Pack[me_p1]/Filters" + Path.DirectorySeparatorChar + "sub" + Path.DirectorySeparatorChar + "12.lflt", locked);
        }

        // Raise1stTo3Bet clones each filter and writes the clone's id in place of the filter's, and
        // the expression editor shows each id as its filter's name; with filters 12 and 123, each
        // reference must end up on its own clone and its own name.
        [Fact]
        public void FilterIdsOfExpressionsAreReplacedWholeWhenClonedOrShownByName()
        {
            using var dir = new TempDirectory();
            var repository = new Repository<Filter>(new SaveLoadObjectProto(), PathsProvider.GetAbsoluteDir<Filter>(), PathsProvider.GetExtension<Filter>(), PathsProvider.BinDirectory);
            Workflow.RegisterInstance(repository);
            Workflow.RegisterInstance(new Factory<Filter>(new ObjectCopierProto(), false));
            foreach (var id in new[] { 12, 123 })
            {
                var filter = new Filter { Id = id, Name = "Raised 1st " + id };
                // Each filter gets preflop options before it is saved and cloned.
                filter.GetOrCreateStreetOptions(Streets.Preflop);
                repository.Save(filter);
            }

            var expression = new ExpressionBuilder().Name("Raised 1st").Cases(12).Divide.Opps(123).Raise1stTo3Bet().Build();

            // The clones get new ids, so the expected text is built from FiltersIds, not from 12
            // and 123.
            Assert.Equal($"Cases({expression.FiltersIds[0]}) / Opps({expression.FiltersIds[1]})", expression.Value);
            Assert.Equal("Cases(Raised 1st 12) / Opps(Raised 1st 123)", new StatisticalExpressionViewModel(new StatisticalExpression("Cases(12) / Opps(123)", new[] { 12, 123 })).Value);
        }

        [Fact]
        public void RepositoryLoadsWhatItSavedFromItsFolderTree()
        {
            using var dir = new TempDirectory();
            var repository = new Repository<Filter>(new SaveLoadObjectProto(), PathsProvider.GetAbsoluteDir<Filter>(), PathsProvider.GetExtension<Filter>(), PathsProvider.BinDirectory);
            repository.Save(new Filter { Id = 8, Name = "Cbet", HandOptions = { [HandOptionParameters.IsZoom] = 1 } });
            // Filter 9 sits in a nested folder, so it is found only if the load walks the tree.
            Save(new Filter { Id = 9, Name = "Deep" }, Path.Combine("nested", "9.flt"));
            // A file that isn't protobuf must be skipped without stopping the load.
            File.WriteAllText(Path.Combine(PathsProvider.GetAbsoluteDir<Filter>(), "broken.flt"), "not protobuf");

            // A fresh repository, so everything asserted comes from disk and not from the saving
            // instance.
            var loaded = new Repository<Filter>(new SaveLoadObjectProto(), PathsProvider.GetAbsoluteDir<Filter>(), PathsProvider.GetExtension<Filter>(), PathsProvider.BinDirectory).Load(true);

            Assert.Equal(new[] { 8, 9 }, loaded.ListObjects.Select(x => x.Id).OrderBy(x => x));
            Assert.Equal(1, loaded.GetByName("Cbet").HandOptions[HandOptionParameters.IsZoom]);
            Assert.Null(loaded.GetById(10));
            // Without true, Load finds only one of the two saved filters.
            Assert.Single(new Repository<Filter>(new SaveLoadObjectProto(), PathsProvider.GetAbsoluteDir<Filter>(), PathsProvider.GetExtension<Filter>(), PathsProvider.BinDirectory).Load().ListObjects);
        }

        private class CountingHandler : ZenreVex.IUpdateStartupHandler
        {
            public int Runs;
            public string Version => "3.1.17";
            public void OnUpdatedFirstRun() => Runs++;
        }

        // The first run of a version logs through LogSessions, which needs WPF; the migration and
        // the record of the versions that ran are tested under it.
        [Fact]
        public void SettingsMigrationCarriesTheOldFlagsAndRunsOncePerVersion()
        {
            using var dir = new TempDirectory();
            var preflop = ZenreVex.Config.ConfigPreflopDiagram.I;
            // These old flags are chosen so that each new flag can be told apart in the assertion
            // below.
            preflop.DoNotDisplaySecondDiagramAtAll = false;
            preflop.DoNotDisplayDoubleDiagramInHUD = true;
            preflop.DoNotDisplaySecondDiagramInMainPopup = false;
            preflop.DisplaySecondDiagramSeparateInStatsPopup = true;

            new ZenreVex.Update3_1_17().OnUpdatedFirstRun();
            // Version 3.1.17 is recorded as run, and the handler's Version is also 3.1.17, so the
            // runner must skip it and Runs stays 0.
            ConfigUpdates.I.OnRunned("3.1.17");
            var handler = new CountingHandler();
            ZenreVex.UpdateFirstRunner.Run(handler);

            // A new instance is loaded so the values come from what the migration saved.
            var saved = new ZenreVex.Config.ConfigPreflopDiagram().Load();
            // The "do not display" flags come out inverted: DoNotDisplayDoubleDiagramInHUD true
            // gives DisplayAlternativeRangeInHUD false.
            Assert.Equal((false, true, true, true), (saved.DisplayAlternativeRangeInHUD, saved.DisplayAlternativeRangeInPopups,
                saved.DisplayAlternativeRangeInStatInfo, saved.SeparateAlternativeRangeInStatInfo));
            Assert.Equal(0, handler.Runs);
            Assert.True(new ConfigUpdates().Load().IsRunned("3.1.17"));
        }

        [Fact]
        public void PathsGiveEachEntityItsFolderAndALockedExtension()
        {
            Assert.Equal(Path.DirectorySeparatorChar + "HudProfiles", PathsProvider.GetRelativeDir<HudProfile>());
            Assert.Equal((".hud", ".lhud"), (PathsProvider.GetExtension<HudProfile>(), PathsProvider.GetExtensionLocked<HudProfile>()));
            Assert.Equal(System.Environment.CurrentDirectory + Path.DirectorySeparatorChar + "Filters", PathsProvider.GetAbsoluteDir<Filter>());
        }

        [Fact]
        public void UndoAndRedoAModelChangeKeepTransactionsAsOneStep()
        {
            var manager = new UndoRedoManager();
            var filter = new Filter { Name = "a" };
            void Rename(Filter f, string name)
            {
                var old = f.Name;
                // Undoing a rename calls Rename again, which pushes the opposite change. The redo
                // assertions depend on that second push.
                manager.Push<Filter>(x => Rename(x, old), f);
                f.Name = name;
            }

            Rename(filter, "b");
            // Both renames inside the transaction undo as one step, so "d" goes straight back to
            // "b".
            using (new UndoTransaction(manager))
            {
                Rename(filter, "c");
                Rename(filter, "d");
            }

            manager.Undo();
            Assert.Equal("b", filter.Name);
            manager.Undo();
            Assert.Equal("a", filter.Name);
            Assert.False(manager.HasUndoOperations);
            manager.Redo();
            Assert.Equal("b", filter.Name);
            manager.Redo();
            Assert.Equal("d", filter.Name);
        }
    }
}
