namespace ZenreVex.Poker
{
    /// <summary>
    /// A player as the tracker knows him: a nickname in a room.
    /// </summary>
    public struct NicknameRoom
    {
        public string Nickname { get; set; }

        public Rooms Room { get; set; }

        public override string ToString()
        {
            return Nickname + "," + Room;
        }
    }
}
