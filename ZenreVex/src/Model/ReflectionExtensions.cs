using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZenreVex.Model
{
    public static class ReflectionExtensions
    {
        /// <summary>
        /// The public fields of the type that carry the attribute.
        /// </summary>
        public static IEnumerable<FieldInfo> GetFieldsWithAttribute<T>(this Type type) where T : Attribute
        {
            return type.GetFields().Where(x => x.HasCustomAttribute<T>());
        }

        public static bool HasCustomAttribute<T>(this MemberInfo member) where T : Attribute
        {
            return member.IsDefined(typeof(T), true);
        }

        /// <summary>
        /// Copies to target each public instance field of source whose value differs from the one a
        /// new T has. Lists are compared by their number of entries, a null list counting as empty.
        /// Values are copied by reference.
        /// </summary>
        public static void CopyNonDefaultValuesTo<T>(this T source, T target) where T : new()
        {
            var defaults = new T();
            foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var value = field.GetValue(source);
                var defaultValue = field.GetValue(defaults);
                var isDefault = value is IList || defaultValue is IList
                    ? ((value as IList)?.Count ?? 0) == ((defaultValue as IList)?.Count ?? 0)
                    : Equals(value, defaultValue);
                if (!isDefault)
                    field.SetValue(target, value);
            }
        }
    }
}
