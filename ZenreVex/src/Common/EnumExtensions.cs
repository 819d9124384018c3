using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZenreVex.Common
{
    /// <summary>
    /// Reads the attributes on enum members.
    /// </summary>
    public static class EnumExtensions
    {
        public static T GetAttribute<T>(this Enum value) where T : Attribute
        {
            return value.GetType().GetField(value.ToString())?.GetCustomAttribute<T>();
        }

        /// <summary>
        /// The member's Name attribute, or its identifier when it has none.
        /// </summary>
        public static string FullName(this Enum value)
        {
            return value.GetAttribute<NameAttribute>()?.Name ?? value.ToString();
        }

        /// <summary>
        /// The member's Abbreviation attribute, or its identifier when it has none.
        /// </summary>
        public static string ToAbbreviation(this Enum value)
        {
            return value.GetAttribute<AbbreviationAttribute>()?.Abbreviation ?? value.ToString();
        }

        /// <summary>
        /// The single flags that a flags value holds.
        /// </summary>
        public static IEnumerable<T> GetFlags<T>(this T value) where T : struct, Enum
        {
            return Enum.GetValues<T>().Where(x => Convert.ToInt64(x) != 0 && value.HasFlag(x));
        }
    }
}
