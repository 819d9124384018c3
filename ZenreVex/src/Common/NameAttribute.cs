using System;

namespace ZenreVex.Common
{
    /// <summary>
    /// The name an enum member is shown under.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class NameAttribute : Attribute
    {
        public NameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
