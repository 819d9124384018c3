/*
 * Computes a percentage fee on a pot increase, where the fee on the earlier pot counts toward a
 * fixed cap; the one-argument overload treats the whole pot as new.
 */
using System.Runtime.CompilerServices;

namespace ZenreVex.Poker
{
  public static class RakeHelper
  {
    [MethodImpl( MethodImplOptions.NoInlining )]
    public static double GetRakeApprox( double curPot, double potDelta )
    {
      double curRake = 0;
      double deltaRake;

      // Example: pot 80 with delta 20 gives 2.7 earlier and 0.9 new, so only 0.3 fits under the
      // cap.
      curRake = ( curPot - potDelta ) * rakeRate;
      deltaRake = potDelta * rakeRate;

      if( curRake >= maxRake )
        return 0;

      if( curRake + deltaRake >= maxRake )
        return ( maxRake - curRake );

      return deltaRake;
    }

    [MethodImpl( MethodImplOptions.NoInlining )]
    public static double GetRakeApprox( double pot )
    {
      return GetRakeApprox( pot, pot );
    }

    private static double rakeRate;
    private static double maxRake;
    
    [MethodImpl( MethodImplOptions.NoInlining )]
    static RakeHelper()
    {
      rakeRate = 0.045;
      maxRake = 3;
    }
  }
}
