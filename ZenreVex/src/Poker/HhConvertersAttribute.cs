using System;

namespace ZenreVex.Poker
{
    /// <summary>
    /// The converter that turns a room's hand histories into a format the parsers read.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HhConvertersAttribute : Attribute
    {
        public HhConvertersAttribute(HhConverters converter)
        {
            Converter = converter;
        }

        public HhConverters Converter { get; }
    }
}
