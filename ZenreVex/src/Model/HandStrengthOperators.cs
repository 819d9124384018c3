/*
 * Operators that combine hand-strength conditions, valued 0 to 4.
 */
namespace ZenreVex.Model
{
    public enum HandStrengthOperators
    {
        Or,
        And,
        Not,
        AndNot,
        OrNot,
    }
}
