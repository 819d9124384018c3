/*
 * Summarizes a hand's game settings as a value type built from ReportHandData and formats them
 * into a short label of betting structure, big blind and table size, with cap and fast markers
 * appended.
 */
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
  public struct ReportGameType
  {
    public bool IsHoldem;
    
    public bool IsNoLimit;
    
    public bool IsPotLimit;
    
    public bool IsLimit;
    
    public bool IsCash;
    
    public bool IsTourney;
    
    public bool IsZoom;
    
    public bool IsCap;
    
    public int PlayersInHand;
    
    public int TableSize;
    
    public int BBAmount;

    public static ReportGameType FromReportHandData(ReportHandData data)
    {
      bool isTourney = data.IsTourney;
      ReportGameType reportGameType = default(ReportGameType);
      // No-limit is inferred whenever the hand is neither limit nor pot-limit.
      reportGameType.IsNoLimit = (!data.IsLimit && !data.IsPotLimit);
      reportGameType.IsLimit = data.IsLimit;
      reportGameType.IsPotLimit = data.IsPotLimit;
      reportGameType.IsCash = !isTourney;
      reportGameType.IsTourney = isTourney;
      reportGameType.IsCap = data.IsCap;
      reportGameType.IsZoom = data.IsZoom;
      // A hand that started with two players counts as a two-seat table, whatever its real
      // TableSize.
      reportGameType.TableSize = (data.InitialPlayersCount == 2 ? 2 : data.TableSize);
      reportGameType.BBAmount = data.BBAmount;
      return reportGameType;
    }

    public override string ToString()
    {
      // Example: no-limit, BBAmount 100, TableSize 6 and PlayersInHand not 2 give "NL100, 6max";
      // PlayersInHand 2 gives "NL100, HU".
      string str = string.Format("{0}{1}, {2}", IsNoLimit ? "NL" : (IsLimit ? "LIM" : "PL"), BBAmount, PlayersInHand == 2 ? "HU" : TableSize + "max");
      if (IsCap)
        str += ", CAP";
      if (IsZoom)
        str += ", Fast";
      return str;
    }
  }
}
