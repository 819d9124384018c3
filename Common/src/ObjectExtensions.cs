using System;

namespace Common
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Applies the action to the object and returns the object.
        /// </summary>
        public static T Do<T>(this T obj, Action<T> action)
        {
            action(obj);
            return obj;
        }
    }
}
