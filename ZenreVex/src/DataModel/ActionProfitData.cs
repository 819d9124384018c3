/*
 * Holds an action's profit, its dispersion and a list of profit per hand.
 */
using System.Collections.Generic;
 
namespace ZenreVex.DataModel
{    
    public class ActionProfitData
    {
        public double ActionProfit;
        public double Dispersion;
        public List<double> ProfitByHands;
    }
}
