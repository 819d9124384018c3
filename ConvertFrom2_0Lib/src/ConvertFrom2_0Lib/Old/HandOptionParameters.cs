namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// Hand options of the old model; they carry the names of the current ones.
  /// </summary>
  public enum HandOptionParameters
  {
    BBLeft,
    BBRight,
    HeroOnBb,
    HeroOnSB,
    HeroOnSBOrBB,
    ChipsumLeft,
    ChipsumRight,
    PlayersInHandLeft,
    PlayersInHandRight,
    IsZoom,
    AnteLeft,
    AnteRight,
    FishOnBB,
    FishOnSB,
    FishOnSBorBB,
    RegsOnBlinds,
    SomebodyPostedBlindsOutOfQueue,
    PlayersPosition,
    BBHiddenRight,
    BuyInHiddenRight,
  }
}
