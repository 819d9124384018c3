using System;
using System.Globalization;

namespace Common
{
    /// <summary>
    /// Converts a value to its text through the named method of a resource object, e.g. a title
    /// method that takes the value.
    /// </summary>
    public abstract class ObjectToConfigResourceConverter<T> : MarkupConverter
    {
        private readonly T _resource;
        private readonly string _methodName;

        protected ObjectToConfigResourceConverter(T resource, string methodName)
        {
            _resource = resource;
            _methodName = methodName;
        }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return typeof(T).GetMethod(_methodName).Invoke(_resource, new[] { value });
        }
    }
}
