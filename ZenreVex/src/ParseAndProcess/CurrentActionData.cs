/*
 * Holds one player's bet, stack, uncalled bet and street-start stack values.
 */
namespace ZenreVex.ParseAndProcess
{
  public class CurrentActionData
  {
    public PlayerInHand Player;
    public double BetAmount;
    public double Stacksize;
    public double UncalledBet;
    public double InitialStacksizeOnStreet;
  }
}
