/*
 * Picks the style for each action row: a row whose ActionRowViewModel holds at least one action
 * gets NonEmptyActionsStyle, otherwise EmptyActionsStyle.
 */
using System.Windows;
using System.Windows.Controls;
using Common;

namespace ZenreVex.FilterEditor
{
    public class ActionRowStyleSelector : StyleSelector
    {
        public Style EmptyActionsStyle { get; set; }
        public Style NonEmptyActionsStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            return item.Cast<ActionRowViewModel>().Actions.Count > 0 ? NonEmptyActionsStyle : EmptyActionsStyle;
        }
    }
}
