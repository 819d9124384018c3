using System.IO;
using ClientServerCommon;
using Common;
using LockConfig;
using ZenreVex.Common.UndoRedo.Sujan;
using ZenreVex.FilterEditor;
using ZenreVex.Model;
using Xunit;

namespace CalsaLia.Tests
{
    public class PacksAndImportTests
    {
        // The import view, the file choosers and the shut-down path are WPF; the pack job runs
        // here: a pack filter installed in the filters folder, the program's filter tree loading
        // it, and the filter editor opening it.
        [Fact]
        public void LockedPackFilterLoadsBackLockedAndTheEditorRefusesToSaveIt()
        {
            using var dir = new TempDirectory();
            // LockConfigHelper.LockConfig registers the WPF geometry types with protobuf first,
            // which can't load here; the filter is written as it writes one: stamped with the pack,
            // under its folder layout with the locked extension, encrypted with the packs' key.
            var filterFile = Path.Combine(PathsProvider.GetAbsoluteDir<Filter>(), "Pack", "5" + PathsProvider.GetExtension<Filter>());
            var installed = LockConfigHelper.GetEncryptedFileName<Filter>(filterFile, PathsProvider.GetAbsoluteDir<Filter>());
            Directory.CreateDirectory(Path.GetDirectoryName(installed));
            File.WriteAllBytes(installed, SymmetricCryptHelper.Encrypt(
                ProtoHelper.SerializeToBytes(new Filter { Id = 5, Name = "Cbet", PackId = "me_p1", PackName = "Pack" }), PacksProvider.Key, PacksProvider.IV));

            var treeSyncManager = new TreesSyncManager<Filter>();
            var rootFolder = new MultiEntityRootFolder<Filter>(PathsProvider.GetRelativeDir<Filter>(), new UndoRedoManager(),
                new TreeItemObserverProxy(treeSyncManager, new TreesFilesSyncManager<Filter>()));
            treeSyncManager.Add(rootFolder);
            rootFolder.LoadTree();
            var repository = rootFolder.LoadRepositoryFromRootFolder();
            Workflow.RegisterInstance(repository);

            var filter = repository.GetById(5);
            Assert.True(filter.IsLocked);
            Assert.Equal(("Cbet", "Pack"), (filter.Name, filter.PackName));
            Assert.Equal(new[] { installed }, Directory.GetFiles(PathsProvider.GetAbsoluteDir<Filter>(), "*", SearchOption.AllDirectories));
            Assert.Equal(5, new Repository<Filter>(new SaveLoadObjectProto(), PathsProvider.GetAbsoluteDir<Filter>(), PathsProvider.GetExtension<Filter>(), PathsProvider.BinDirectory)
                .Load(true).GetById(5).Id);

            var editor = new FilterViewModel(filter);
            Assert.True(editor.IsEditingBlocked);
            Assert.False(editor.SaveCommand.CanExecute(null));
        }
    }
}
