/*
 * Turns the text of a position cell into a Positions flag set. Blank input fails at once, and the
 * keywords "total" or "any" select every position in any letter case. A few fixed labels map to
 * preset groups. Any other text is matched against each Positions value name, and matched names
 * are removed from the text, so a comma-separated list builds up one combined flag set. The method
 * returns true only when at least one flag ends up set.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;
using System.Runtime.CompilerServices;

namespace ZenreVex.Packages;

public class PackageCellDataReader
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool TryReadPositions(string text, out Positions pos)
    {
        // The out value has to be set before the early return, and zero stands for no position,
        // which the final check treats as failure.
        pos = 0;
        if (string.IsNullOrWhiteSpace(text))
            return false;

        text = text
            .RemoveSpaces()
            .Trim();
        // Only this keyword check ignores case; the switch below and the name matching are
        // case-sensitive.
        if (text.ToLower() == "total" || text.ToLower() == "any")
        {
            pos = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB;
            return true;
        }

        switch (text)
        {
            case "Blinds":
                pos = Positions.SB | Positions.BB;
                return true;

            case "EP":
                pos = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2;
                return true;

            case "UTG,MP":
                pos = Positions.MP1 | Positions.MP2;
                return true;
        }

        // Each match is removed from the text, so a list works whatever order the values come in.
        // For example, "CO,BTN" adds CO through the "CO," substring and BTN through the exact or
        // trailing match, giving CO|BTN.
        foreach (var position in EnumHelper.GetValues<Positions>())
        {
            var posName = position.ToString();
            if (posName == text)
            {
                pos |= position;
                // An exact match means the whole remaining text has been used up, so no other name
                // needs to be checked.
                break;
            }

            if (text.EndsWith(posName))
            {
                pos |= position;
                text = text.Remove(text.Length - posName.Length, posName.Length)
                    .Trim();
            }

            if (text.Contains(posName + ","))
            {
                pos |= position;
                text = text.Replace(posName + ",", "")
                    .Trim();
            }
        }

        return pos != 0;
    }
}
