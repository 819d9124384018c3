using System.IO;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.FilterEditor;
using ZenreVex.Model;
using Xunit;

namespace CalsaLia.Tests
{
    public class FilterEditorTests
    {
        private static Repository<Filter> NewRepository()
        {
            return new Repository<Filter>(new SaveLoadObjectProto(), PathsProvider.GetAbsoluteDir<Filter>(), PathsProvider.GetExtension<Filter>(), PathsProvider.BinDirectory);
        }

        // The filter editor's view models are WPF-bound; these are the steps it rests on: the
        // filter opened from its repository, a change undone and redone, the save through SaveEntity.
        [Fact]
        public void EditedFilterSavedAfterUndoAndRedoLoadsBackWithTheEdit()
        {
            using var dir = new TempDirectory();
            Workflow.RegisterInstance(NewRepository());
            // SaveEntity goes through the repository registered with Workflow. The file is named
            // by Id plus the filter extension, here "4".
            new Filter { Id = 4, Name = "Cbet", GroupsIds = { 1 } }.SaveEntity();
            var file = Path.Combine(PathsProvider.GetAbsoluteDir<Filter>(), "4" + PathsProvider.GetExtension<Filter>());
            var before = File.ReadAllBytes(file);
            var filter = NewRepository().Load().GetById(4);
            var undoRedo = new UndoRedoManager();
            // Each local function pushes its inverse before changing the list, so undo and redo
            // swap between adding and removing group 2.
            void AddGroup(Filter f, int id)
            {
                undoRedo.Push<Filter>(x => RemoveGroup(x, id), f);
                f.GroupsIds.Add(id);
            }
            void RemoveGroup(Filter f, int id)
            {
                undoRedo.Push<Filter>(x => AddGroup(x, id), f);
                f.GroupsIds.Remove(id);
            }

            AddGroup(filter, 2);
            undoRedo.Undo();
            Assert.Equal(new[] { 1 }, filter.GroupsIds);
            undoRedo.Redo();
            filter.SaveEntity();

            // The save after redo must rewrite the file, and a fresh repository load must see
            // group 2 after group 1.
            Assert.NotEqual(before, File.ReadAllBytes(file));
            Assert.Equal(new[] { 1, 2 }, NewRepository().Load().GetById(4).GroupsIds);
        }

        [Fact]
        public void LockedFilterHiddenInEditorIsBlockedFromEditing()
        {
            // Being hidden in the editor blocks editing only together with a pack id.
            Assert.True(new FilterViewModel(new Filter { PackId = "pack", IsHiddenInEditor = true }).IsEditingBlocked);
            Assert.False(new FilterViewModel(new Filter { IsHiddenInEditor = true }).IsEditingBlocked);
        }
    }
}
