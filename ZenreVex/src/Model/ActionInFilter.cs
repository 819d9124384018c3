using System.Collections.Generic;
using ProtoBuf;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    /// <summary>
    /// One action a filter asks for, made by the player or by a villain from the given positions.
    /// </summary>
    [ProtoContract]
    public class ActionInFilter
    {
        public const Positions AllPositions = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB;

        [ProtoMember(1)]
        public bool IsPlayersAction;
        /// <summary>
        /// Every seat until narrowed.
        /// </summary>
        [ProtoMember(2)]
        public Positions Positions = AllPositions;
        [ProtoMember(3)]
        public ActionTypes Type;
        [ProtoMember(4)]
        public Dictionary<ActionParameters, double> Pars = new Dictionary<ActionParameters, double>();
        /// <summary>
        /// Actions with the same non-zero id are made by the same villain; zero leaves it open.
        /// </summary>
        [ProtoMember(5)]
        public int PlayerId;
        /// <summary>
        /// Ranges of other filters' stats that the acting player has to fall in.
        /// </summary>
        [ProtoMember(6)]
        public List<FilterStatRange> StatRanges = new List<FilterStatRange>();
        /// <summary>
        /// The stat ranges are asked of the villains left in the hand rather than of the actor.
        /// </summary>
        [ProtoMember(7)]
        public bool IsStatRangesAppliedToLeftVillains;

        public ActionInFilter()
        {
        }

        public ActionInFilter(ActionTypes type)
        {
            Type = type;
        }

        public ActionInFilter(ActionTypes type, bool isPlayersAction)
        {
            Type = type;
            IsPlayersAction = isPlayersAction;
        }

        /// <summary>
        /// True when the action sets nothing beyond its type: all positions, no parameters and no stat ranges.
        /// </summary>
        public bool IsDefault()
        {
            return Positions == AllPositions && Pars.Count == 0 && StatRanges.Count == 0;
        }

        public bool IsVillainsAction
        {
            get { return !IsPlayersAction; }
            set { IsPlayersAction = !value; }
        }

        public void SetPar(ActionParameters par, double value)
        {
            Pars[par] = value;
        }

        public void RemovePar(ActionParameters par)
        {
            Pars.Remove(par);
        }

        /// <summary>
        /// The amount of the action in big blinds, from left to right.
        /// </summary>
        public void SetBetSizing(double left, double right)
        {
            SetPar(ActionParameters.AmountInBBLeft, left);
            SetPar(ActionParameters.AmountInBBRight, right);
        }
    }
}
