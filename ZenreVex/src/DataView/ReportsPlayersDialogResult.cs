namespace ZenreVex.DataView
{
  /// <summary>
  /// The players chosen in the reports player dialog, handed to it at start and raised on each change.
  /// </summary>
  public class ReportsPlayersDialogResult
  {
  }
}
