using System;
using ProtoBuf;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    /// <summary>
    /// A named group of boards: the board textures it asks for on each street. A mask of zero
    /// leaves that street free.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class BoardGroup
    {
        [ProtoMember(1)]
        public int Id;

        [ProtoMember(2)]
        public string Name;

        [ProtoMember(3)]
        public FlopBoard FlopBoardMask;

        [ProtoMember(4)]
        public TurnBoard TurnBoardMask;

        [ProtoMember(5)]
        public RiverBoard RiverBoardMask;
    }
}
