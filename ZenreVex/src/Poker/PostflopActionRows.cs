/*
 * Forty-two members valued 0 to 41 by order. B, X, C and R each head a run of ten; F stands alone,
 * so RRR is 41. Inserting a member shifts every later value.
 */
namespace ZenreVex.Poker
{
    public enum PostflopActionRows
    {
        None,
        B,
        BF,
        BC,
        BR,
        BCF,
        BCC,
        BCR,
        BRF,
        BRC,
        BRR,
        F,
        X,
        XF,
        XC,
        XR,
        XCF,
        XCC,
        XCR,
        XRF,
        XRC,
        XRR,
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
        R,
        RF,
        RC,
        RR,
        RCF,
        RCC,
        RCR,
        RRF,
        RRC,
        RRR
    }
}
