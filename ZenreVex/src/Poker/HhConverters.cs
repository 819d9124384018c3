/*
 * Converter kinds; the single member is 1 and carries a Name attribute.
 */
using ZenreVex.Common;

namespace ZenreVex.Poker
{
    public enum HhConverters
    {
        [Name("PlanetConverter")]
        PlanetConverter = 1,
    }
}
