/*
 * Marker attribute with no data, allowed only on fields and properties.
 */
using System;

namespace ZenreVex.Common
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class CompareIgnoreAttribute : Attribute
    {
    }
}
