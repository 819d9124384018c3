using System.Collections.ObjectModel;
using System.Linq;
using Common;

namespace ZenreVex.Config
{
    /// <summary>
    /// The board groups filters refer to; removing one from the list removes it from the settings
    /// on save.
    /// </summary>
    public class ConfigBoardGroupsViewModel : ConfigViewModelBase<ConfigBoardGroups>
    {
        private ObservableCollection<BoardGroup> _boardGroups;

        public ConfigBoardGroupsViewModel(ConfigBoardGroups model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        public override void SetModel(ConfigBoardGroups model)
        {
            BoardGroups = model.BoardGroups.ToObservableCollection();
        }

        public override ConfigBoardGroups GetModel(ConfigBoardGroups model)
        {
            model.BoardGroups = BoardGroups.ToList();
            return model;
        }

        public ObservableCollection<BoardGroup> BoardGroups { get => _boardGroups; set { _boardGroups = value; RaisePropertyChanged(); } }
    }
}
