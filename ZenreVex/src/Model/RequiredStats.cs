/*
 * First member is set to 1, so members run 1 to 6 and zero names none.
 */
namespace ZenreVex.Model
{
    public enum RequiredStats
    {
        FoldToStealBBvsBTN = 1, FoldToStealSBvsBTN, CallToStealBBvsBTN, CallToStealSBvsBTN, RaiseToStealBBvsBTN, RaiseToStealSBvsBTN
    }
}
