/*
 * Twenty-three members valued 0 to 22: None, then a run of ten headed by R, F alone, a run of ten
 * headed by C, and X last at 22.
 */
namespace ZenreVex.Poker
{
    public enum PreflopActionRows
    {
        None,
        R,
        RF,
        RC,
        RR,
        RCF,
        RCC,
        RCR,
        RRF,
        RRC,
        RRR,
        F,
        C,
        CF,
        CC,
        CR,
        CCF,
        CCC,
        CCR,
        CRF,
        CRC,
        CRR,
        X
    }
}
