using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    /// <summary>
    /// What one cell of a preflop diagram shows: its raise and call hands, and how full its
    /// colour is, the hands per combination of the cell against the average per cell.
    /// </summary>
    public class PreflopDiagramCellRenderData
    {
        public readonly byte CellNmb;
        public readonly List<int> RaiseHands;
        public readonly List<int> CallHands;
        /// <summary>The raise and call hands together; the drawn element of the cell.</summary>
        public readonly List<int> Hands;
        public readonly NicknameRoom Player;
        public readonly bool IsLastPlayersActionRaise;
        /// <summary>Raises and calls are both shown, each in its own colour.</summary>
        public readonly bool IsAlternativeRangeShown;
        public readonly PreflopDiagramSize Size;
        /// <summary>A frame drawn around the cell; null for none.</summary>
        public readonly Brush HighlightBrush;

        /// <summary>From 0 to 1: how full the raise and the call colour are.</summary>
        public readonly double RaiseFill;
        public readonly double CallFill;

        public PreflopDiagramCellRenderData(byte cellNmb, List<int> raiseHands, List<int> callHands, double maxCallHandsPerCell, double maxRaiseHandsPerCell,
            bool isLastPlayersActionRaise, NicknameRoom player, bool isAlternativeRangeShown, PreflopDiagramSize size, Brush highlightBrush)
        {
            CellNmb = cellNmb;
            RaiseHands = raiseHands;
            CallHands = callHands;
            Hands = raiseHands.Concat(callHands).ToList();
            IsLastPlayersActionRaise = isLastPlayersActionRaise;
            Player = player;
            IsAlternativeRangeShown = isAlternativeRangeShown;
            Size = size;
            HighlightBrush = highlightBrush;

            var weight = (double)PreflopDiagramHelper.GetCellWeight(cellNmb);
            RaiseFill = GetFill(raiseHands.Count / weight, maxRaiseHandsPerCell);
            CallFill = GetFill(callHands.Count / weight, maxCallHandsPerCell);
        }

        public int Row => CellNmb / 13;
        public int Column => CellNmb % 13;

        /// <summary>
        /// A cell with the average hands per combination, or more, is full; one with none is
        /// empty, and any hand shows at least a little.
        /// </summary>
        private static double GetFill(double handsPerCombination, double average)
        {
            if (handsPerCombination <= 0 || double.IsNaN(average) || average <= 0)
                return 0;
            return Math.Max(0.25, Math.Min(1, handsPerCombination / average));
        }
    }
}
