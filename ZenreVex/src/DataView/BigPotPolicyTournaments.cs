/*
 * Decides whether a tournament hand was a big win or a big loss. The sign of AmountWon chooses
 * which one, and IsBigPot judges the size against the starting stack and the big blind.
 */
using System;
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    public class BigPotPolicyTournaments : IBigPotPolicy
    {
        #region IBigPotPolicy Members

        public bool IsBigWin(ReportHandData reportHandData)
        {
            return reportHandData.AmountWon > 0 && IsBigPot(reportHandData);
        }

        public bool IsBigLoss(ReportHandData reportHandData)
        {
            return reportHandData.AmountWon < 0 && IsBigPot(reportHandData);
        }

        #endregion

        private bool IsBigPot(ReportHandData a)
        {
            // Example: losing 350 from a 1000 stack gives -0.35, which fails this test; the 20bb
            // test or the -0.3 test below then catches it.
            if ((double)a.AmountWon / (double)a.InitialStackSize > 0.3)
            {
                return true;
            }
            else if (Math.Abs(a.AmountWonInBb) > 20)
            {
                return true;
            }
            else if ((double)a.AmountWon / (double)a.InitialStackSize < -0.3)
            {
                return true;
            }

            return false;
        }
    }
}
