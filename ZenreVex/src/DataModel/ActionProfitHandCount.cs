/*
 * Adds up profit over hands so an average per hand can be read; Increment returns the same
 * instance so calls can chain.
 */
namespace ZenreVex.DataModel
{
    public class ActionProfitHandCount
    {
        public double TotalActionProfit;
        public int HandsCount;
        /// <summary>
        /// With zero hands this divides by zero and yields NaN or infinity, not an exception.
        /// </summary>
        public double ActionProfitAverage => TotalActionProfit / HandsCount;

        public ActionProfitHandCount Increment(double actionProfit)
        {
            TotalActionProfit += actionProfit;
            HandsCount++;
            return this;
        }
    }
}
