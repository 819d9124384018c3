using ZenreVex.Poker;

namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// The colour marker of one player in the old model, stored as XML in a .cm file.
  /// </summary>
  public class PlayerColorMarker
  {
    public NicknameRoom Player;
    public ColorMarker ColorMarker;
  }
}
