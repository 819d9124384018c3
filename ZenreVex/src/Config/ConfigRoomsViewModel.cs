using System.Collections.ObjectModel;
using System.Linq;
using Common;
using ZenreVex.Import;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
    /// <summary>
    /// Edits the hero's name in each room. A name cleared here is forgotten on save, until an
    /// imported hand shows it again.
    /// </summary>
    public class ConfigRoomsViewModel : ConfigViewModelBase<ConfigHeronames>
    {
        private ObservableCollection<RoomHeronameViewModel> _heronames;

        public ConfigRoomsViewModel(ConfigHeronames model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        public override void SetModel(ConfigHeronames model)
        {
            // Makes one entry for every room in RoomsHelper.AllRooms, even rooms with no stored
            // name, so each room can be edited.
            Heronames = RoomsHelper.AllRooms.Select(x => new RoomHeronameViewModel(x, model.GetHeroname(x))).ToObservableCollection();
        }

        public override ConfigHeronames GetModel(ConfigHeronames model)
        {
            // The model's collection is locked while it changes, so code locking the same object
            // never sees a half-applied set of edits.
            lock (model.Heronames)
            {
                foreach (RoomHeronameViewModel item in Heronames)
                {
                    // Blank or whitespace-only names remove the room's entry. Other names are
                    // stored trimmed, e.g. "  hero1 " becomes "hero1".
                    if (string.IsNullOrWhiteSpace(item.Heroname))
                        model.Heronames.Remove(item.Room);
                    else
                        model.Heronames[item.Room] = item.Heroname.Trim();
                }
            }
            return model;
        }

        public ObservableCollection<RoomHeronameViewModel> Heronames { get => _heronames; set { _heronames = value; RaisePropertyChanged(); } }
    }
}
