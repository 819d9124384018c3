/*
 * Turns a FilterActionTypes value into its localized label from the FilterEditor string resources,
 * for display in bindings. Each of the ten player and villain actions maps to its own resource
 * string.
 */
using System;
using Common;
using ZenreVex.Properties;

namespace ZenreVex.FilterEditor
{
    public class FilterActionTypeConverter : MarkupConverter
    {
        /// <summary>
        /// The value must be a boxed FilterActionTypes. Another type makes the cast throw
        /// InvalidCastException, and null makes it throw NullReferenceException.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch ((FilterActionTypes)value)
            {
                case FilterActionTypes.PlayerBets:
                    return Properties.FilterEditor.PlayerBets;
                case FilterActionTypes.PlayerCalls:
                    return Properties.FilterEditor.PlayerCalls;
                case FilterActionTypes.PlayerRaises:
                    return Properties.FilterEditor.PlayerRaises;
                case FilterActionTypes.PlayerFolds:
                    return Properties.FilterEditor.PlayerFolds;
                case FilterActionTypes.PlayerChecks:
                    return Properties.FilterEditor.PlayerChecks;
                case FilterActionTypes.VillainBets:
                    return Properties.FilterEditor.VillainBets;
                case FilterActionTypes.VillainCalls:
                    return Properties.FilterEditor.VillainCalls;
                case FilterActionTypes.VillainChecks:
                    return Properties.FilterEditor.VillainChecks;
                case FilterActionTypes.VillainFolds:
                    return Properties.FilterEditor.VillainFolds;
                case FilterActionTypes.VillainRaises:
                    return Properties.FilterEditor.VillainRaises;
                // Any enum value not listed here throws instead of falling back to a default
                // label.
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
