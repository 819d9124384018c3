using System;

namespace ZenreVex.Poker
{
    /// <summary>
    /// Marks a room whose tables the HUD supports.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SupportedAttribute : Attribute
    {
    }
}
