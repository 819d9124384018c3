using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using ClientServerCommon;
using Common;
using Common.ObjectCopier;
using ZenreVex.Analytics;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;
using ZenreVex.PopupHudEditor;
using Xunit;

namespace CalsaLia.Tests
{
    public class PopupHudEditorTests
    {
        private static Repository<Filter> RegisterFilters()
        {
            var repository = new Repository<Filter>(new SaveLoadObjectProto(), PathsProvider.GetAbsoluteDir<Filter>(), PathsProvider.GetExtension<Filter>(), PathsProvider.BinDirectory);
            Workflow.RegisterInstance(repository);
            Workflow.RegisterInstance(new Factory<Filter>(new ObjectCopierProto(), false));
            return repository;
        }

        private static Filter OpenRaise()
        {
            var filter = new Filter { Id = 5, Name = "Open raise" };
            filter.GetOrCreateStreetOptions(Streets.Preflop).CreateActionRow().Actions.Add(new ActionInFilter(ActionTypes.Raise, true) { Positions = Positions.CO });
            return filter.SaveEntity();
        }

        // The mass-clone dialog's result, as MassCloneDialogViewModel.GetModel fills it, for a
        // cell's stat cloned for the button. (Cells themselves are copied by protobuf, whose
        // DisplayOptions contract needs WPF, so the cell step is checked by building.)
        [Fact]
        public void MassCloneByPositionStoresOneFilterForTheSeatAndLeavesTheSourceAsItWas()
        {
            using var dir = new TempDirectory();
            var repository = RegisterFilters();
            var source = OpenRaise();
            var result = new MassCloneDialogResult
            {
                CloneByParameters = true,
                PlayerPosition = Positions.BTN,
                EffStackOnFirstActionRange = ZenreVex.Common.Range.ZeroToInf,
                PlayersCount = new ZenreVex.Common.Range(2, 10),
            };
            var helper = new MassCloneHelper();

            var clone = helper.CloneFilter(source, result);

            Assert.Same(clone, helper.CloneFilter(source, result));
            var stored = repository.Load().ListObjects.Single(x => x.Id != source.Id);
            Assert.Equal(clone.Id, stored.Id);
            Assert.Equal("Open raise BTN", stored.Name);
            Assert.Equal((double)Positions.BTN, stored.HandOptions[HandOptionParameters.PlayersPosition]);
            Assert.Equal(ActionInFilter.AllPositions, stored.GetAllPlayerActions().Single().Positions);
            Assert.Equal(Positions.CO, repository.GetById(source.Id).GetAllPlayerActions().Single().Positions);
        }

        // An expression stat written in the editor a HUD-editor cell opens (EntityEditorService):
        // its formula must check out as numeric before it can be saved, and is stored with the
        // filter's id for its name.
        [Fact]
        public void ExpressionStatIsSavedOnlyWithANumericFormulaAndKeepsItsFiltersById()
        {
            using var dir = new TempDirectory();
            RegisterFilters();
            OpenRaise();
            var repository = new Repository<ExpressionStat>(new SaveLoadObjectProto(), PathsProvider.GetAbsoluteDir<ExpressionStat>(), PathsProvider.GetExtension<ExpressionStat>(), PathsProvider.BinDirectory);
            Workflow.RegisterInstance(repository);
            var editor = new EntityEditorViewModel<ExpressionStat>(new ExpressionStat { Id = 9 }) { Name = "Opens" };

            editor.Expression.Value = "Cases(Open raise) > 2";
            editor.Expression.VerifyCommand.Execute(null);
            Assert.False(editor.SaveCommand.CanExecute(null));
            Assert.Equal(ZenreVex.Properties.Config.ExpressionResultShouldBeNumeric, editor.Expression.Error);

            editor.Expression.Value = "Cases(Open raise) + 2";
            editor.Expression.VerifyCommand.Execute(null);
            editor.SaveCommand.Execute(null);

            var stored = repository.Load().ListObjects.Single();
            Assert.Equal("Opens", stored.Name);
            Assert.Equal(new[] { 5 }, stored.Expression.FiltersIds);
        }

        // The contents a table cell stores (ProtoObject), as a saved profile holds them: each kind
        // reads back as itself with the entity or filter it shows. (A whole table, and the editor's
        // row, column and merge commands, use WPF types in their cells and are checked by
        // building.)
        [Fact]
        public void CellContentsReadBackAsTheKindTheyWereStoredAs()
        {
            ProtoObject[] contents =
            {
                new StatCellContent<Filter>(new Filter { Id = 5 }),
                new StatCellContent<ExpressionStat>(new ExpressionStat { Id = 6 }),
                new HandsCounterCellContent { FilterId = 7 },
                new CashWinRateCellContent { Text = "bb/100" },
                new NicknameCellContent(),
            };

            ProtoObject[] loaded = contents.Select(x => x.CloneByProto<ProtoObject>()).ToArray();

            Assert.Equal(contents.Select(x => x.GetType()), loaded.Select(x => x.GetType()));
            Assert.Equal(5, ((StatCellContent)loaded[0]).EntityId);
            Assert.Equal(6, ((StatCellContent)loaded[1]).EntityId);
            Assert.Equal(7, ((HandsCounterCellContent)loaded[2]).FilterId);
            Assert.Equal("bb/100", ((TextCellContent)loaded[3]).Text);
        }

        // The table's Add hands counter command is enabled by the stored licence answers only: an
        // active trial, or an active subscription that has not ended.
        [Fact]
        public void HandsCounterNeedsAnActiveTrialOrAnUnexpiredSubscription()
        {
            var key = RandomNumberGenerator.GetBytes(32);
            var iv = RandomNumberGenerator.GetBytes(16);
            using var aes = Aes.Create();
            aes.Key = key;
            byte[] Encrypt(object info) => aes.EncryptCbc(JsonSerializer.SerializeToUtf8Bytes(info), iv);
            try
            {
                LicenseProvider.Decryptor = new Decryptor(key, iv);
                Assert.False(LicenseHelper.IsFeatureEnabled(Feature.HandsCounter));

                LicenseProvider.TrialInfoAnswer = new TrialInfoAnswer { EncryptedTrialInfo = Encrypt(new TrialInfo { IsActive = false }) };
                LicenseProvider.LicenseInfoAnswer = new LicenseInfoAnswer { EncryptedSubscriptionInfo = Encrypt(new SubscriptionInfo { IsActive = true, DateEnds = DateTime.Now.AddDays(-1) }) };
                Assert.False(LicenseHelper.IsFeatureEnabled(Feature.HandsCounter));

                LicenseProvider.LicenseInfoAnswer = new LicenseInfoAnswer { EncryptedSubscriptionInfo = Encrypt(new SubscriptionInfo { IsActive = true, DateEnds = DateTime.Now.AddDays(1) }) };
                Assert.True(LicenseHelper.IsFeatureEnabled(Feature.HandsCounter));

                LicenseProvider.LicenseInfoAnswer = null;
                LicenseProvider.TrialInfoAnswer = new TrialInfoAnswer { EncryptedTrialInfo = Encrypt(new TrialInfo { IsActive = true }) };
                Assert.True(LicenseHelper.IsFeatureEnabled(Feature.HandsCounter));
            }
            finally
            {
                LicenseProvider.Decryptor = null;
                LicenseProvider.TrialInfoAnswer = null;
                LicenseProvider.LicenseInfoAnswer = null;
            }
        }
    }
}
