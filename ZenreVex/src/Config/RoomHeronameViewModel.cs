using Common;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
    /// <summary>
    /// A room and the hero's name in it; an empty name means the room has none.
    /// </summary>
    public class RoomHeronameViewModel : ObservableObject
    {
        private string _heroname;

        public RoomHeronameViewModel(Rooms room, string heroname)
        {
            Room = room;
            _heroname = heroname;
        }

        public Rooms Room { get; }

        public string Heroname { get => _heroname; set { _heroname = value; RaisePropertyChanged(); } }
    }
}
