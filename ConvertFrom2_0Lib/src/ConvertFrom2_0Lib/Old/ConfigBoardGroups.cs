using System.Collections.Generic;
using System.Linq;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// The board groups of the old model, stored as XML in Config\boardGroups.cg.
  /// </summary>
  public class ConfigBoardGroups : IOldConvert<ZenreVex.Config.ConfigBoardGroups>
  {
    public List<BoardGroup> BoardGroups = new List<BoardGroup>();

    public ZenreVex.Config.ConfigBoardGroups Convert()
    {
      return new ZenreVex.Config.ConfigBoardGroups
      {
        BoardGroups = BoardGroups.Select(ConvertBoardGroup).ToList()
      };
    }

    private static ZenreVex.Config.BoardGroup ConvertBoardGroup(BoardGroup oldGroup)
    {
      // The masks go through the conversion of a hand-strength cell, which splits the old
      // several-rank flags.
      var cell = FilterConverter.ConvertHandStrengthCell(new HandStrengthFilterCell
      {
        FlopBoardMask = oldGroup.FlopBoardMask,
        TurnBoardMask = oldGroup.TurnBoardMask,
        RiverBoardMask = oldGroup.RiverBoardMask
      });
      return new ZenreVex.Config.BoardGroup
      {
        Id = oldGroup.Id,
        Name = oldGroup.Name,
        FlopBoardMask = cell.FlopBoardMask,
        TurnBoardMask = cell.TurnBoardMask,
        RiverBoardMask = cell.RiverBoardMask
      };
    }
  }
}
