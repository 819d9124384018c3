using System;

namespace ZenreVex.Model
{
    /// <summary>
    /// Leaves a display option out of the description.
    /// </summary>
    public class DescriptionIgnoreAttribute : Attribute
    {
    }
}
