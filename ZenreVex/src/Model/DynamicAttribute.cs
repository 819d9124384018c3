using System;

namespace ZenreVex.Model
{
    /// <summary>
    /// Marks a display option that changes while the hand is played; it is described in the
    /// DYNAMIC section.
    /// </summary>
    public class DynamicAttribute : Attribute
    {
    }
}
