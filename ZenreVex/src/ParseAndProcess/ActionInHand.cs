using System.Collections.Generic;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    /// <summary>
    /// One action of a player. The parser sets who acted, what and how much; Hand.Process works
    /// out the rest from the hand up to this action.
    /// </summary>
    public class ActionInHand
    {
        public string Nickname;
        public ActionTypes Type;
        public Streets Street;
        /// <summary>The chips the action puts into the pot: for a raise, what it adds to the
        /// player's bet on the street, not the total it raises to.</summary>
        public double Amount;
        /// <summary>The text said the player is all-in.</summary>
        public bool IsAllin;

        public PlayerInHand Player;
        /// <summary>The last action on the street before this one that was not a fold.</summary>
        public ActionInHand PreviousNonFoldAction;
        /// <summary>The other players who have not folded before the action.</summary>
        public List<string> VillainsLeftInHand;
        public double AmountToCall;
        public double PotBeforeAction;
        /// <summary>The player's stack before the action.</summary>
        public double Stacksize;
        /// <summary>The smaller of the player's stack and the largest stack of the other players
        /// still in the hand, before the action.</summary>
        public double EffStacksize;
        public double EffStacksizeInBB;
        public double EffStacksizeInM;
        public double EffStacksizeToPrevAction;
        public double AmountToPot;
        public double AmountEffInBB;
        public double AmountEffInM;
        public double AmountToPrevAction;
        /// <summary>All-in, or putting in nine tenths of the stack or more.</summary>
        public bool IsAlmostAllin;
        public bool IsRaisePossible;
        public Range PossibleBetAmountRange;
        public Range PossibleRaiseAmountRange;
        /// <summary>Who acts after this action; null when nobody does.</summary>
        public PlayerInHand NextPlayerToAct;

        public override string ToString()
        {
            return $"{Nickname} {Type} {Amount} on {Street}";
        }
    }
}
