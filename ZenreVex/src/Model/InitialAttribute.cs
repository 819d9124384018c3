using System;

namespace ZenreVex.Model
{
    /// <summary>
    /// Marks a display option known when the hand starts; it is described in the INITIAL section.
    /// </summary>
    public class InitialAttribute : Attribute
    {
    }
}
