using System.Collections.Generic;
using ProtoBuf;

namespace ZenreVex.Model
{
    /// <summary>
    /// A named group of hands the user noted for a player.
    /// </summary>
    [ProtoContract]
    public class NoteGroup
    {
        [ProtoMember(1)]
        public string Name;
        [ProtoMember(2)]
        public List<int> HandIds = new List<int>();
    }
}
