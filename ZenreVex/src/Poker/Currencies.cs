/*
 * Currency codes; Undefined is 0 and so the default value.
 */
namespace ZenreVex.Poker
{
    public enum Currencies
    {
        Dollar = 1,
        Euro = 2,
        Pound = 3,
        PlayMoney = 4,
        Points = 5,
        Chips = 6,
        Undefined = 0,
    }
}
