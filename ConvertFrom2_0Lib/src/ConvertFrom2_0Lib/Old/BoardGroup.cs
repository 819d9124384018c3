namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// A board group of the old model: the board textures it asks for on each street.
  /// </summary>
  public class BoardGroup
  {
    public int Id;
    public string Name;
    public FlopBoard FlopBoardMask;
    public TurnBoard TurnBoardMask;
    public RiverBoard RiverBoardMask;
  }
}
