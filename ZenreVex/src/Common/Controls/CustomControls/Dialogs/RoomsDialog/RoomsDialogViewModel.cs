using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using ZenreVex.Poker;

namespace ZenreVex.Common.RoomsDialog
{
    /// <summary>
    /// Chooses rooms: one check item per room, the model's rooms checked. The model read back is
    /// the checked rooms, and WasSelectionChanged tells whether any check was changed.
    /// </summary>
    public class RoomsDialogViewModel : ViewModelBase<List<Rooms>>
    {
        public RoomsDialogViewModel(List<Rooms> selectedRooms, bool setModel = true, object parent = null)
            : base(selectedRooms, setModel, parent)
        {
        }

        public ObservableCollection<RoomItem> Rooms { get; } = new ObservableCollection<RoomItem>();

        public bool WasSelectionChanged { get; private set; }

        public override void SetModel(List<Rooms> model)
        {
            Rooms.Clear();
            foreach (Rooms room in RoomsHelper.AllRooms)
            {
                var item = new RoomItem(room, model.Contains(room));
                item.PropertyChanged += (s, e) => WasSelectionChanged = true;
                Rooms.Add(item);
            }
            WasSelectionChanged = false;
        }

        public override List<Rooms> GetModel(List<Rooms> model)
        {
            return Rooms.Where(x => x.IsSelected).Select(x => x.Room).ToList();
        }

        /// <summary>
        /// One room and whether it is checked.
        /// </summary>
        public class RoomItem : ObservableObject
        {
            private bool _isSelected;

            public RoomItem(Rooms room, bool isSelected)
            {
                Room = room;
                _isSelected = isSelected;
            }

            public Rooms Room { get; }

            public bool IsSelected
            {
                get => _isSelected;
                set
                {
                    _isSelected = value;
                    RaisePropertyChanged(nameof(IsSelected));
                }
            }
        }
    }
}
