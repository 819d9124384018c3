/*
 * Enum without explicit values, so members take 0, 1, 2… in declaration order. Inserting or
 * reordering a member shifts every later value.
 */
namespace ZenreVex.Model
{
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
