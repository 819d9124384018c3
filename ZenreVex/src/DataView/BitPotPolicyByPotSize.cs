/*
 * Judges big wins and losses by the result in big blinds: more than 20bb is big, or more than 5bb
 * in limit games, and the sign of AmountWon picks win or loss.
 */
using System;
using System.Runtime.CompilerServices;
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    public class BitPotPolicyByPotSize : IBigPotPolicy
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        #region Methods

        public bool IsBigWin(ReportHandData reportHandData)
        {
            return reportHandData.AmountWon > 0 && IsBigPot(reportHandData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsBigLoss(ReportHandData reportHandData)
        {
            return reportHandData.AmountWon < 0 && IsBigPot(reportHandData);
        }

        /// <summary>
        /// Big is more than 20bb (more than 5bb in limit games)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsBigPot(ReportHandData a)
        {
            // A limit hand of 8bb is big here, while a no-limit hand of 8bb falls through and
            // fails the 20bb test.
            if (a.IsLimit && Math.Abs(a.AmountWonInBb) > 5)
            {
                return true;
            }

            return Math.Abs(a.AmountWonInBb) > 20;
        }

        #endregion
    }
}
