/*
 * Field or property attribute that only stores a Type in ConverterType.
 */
using System;

namespace ZenreVex.Common
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class ConverterAttribute : Attribute
    {
        public Type ConverterType { get; set; }
    }
}
