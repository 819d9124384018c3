using System;

namespace ZenreVex.Poker
{
    /// <summary>
    /// The window class of a room's table windows.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ClassNameAttribute : Attribute
    {
        public ClassNameAttribute(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; }
    }
}
