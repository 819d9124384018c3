using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The popup of a filter's stat: its name, its value with cases and opportunities, its value
    /// against the hero, and its description when shown.
    /// </summary>
    public class StatPopupView : StackPanel
    {
        public readonly StatCellContent StatCellContent;
        public readonly int FilterId;
        public readonly Filter Filter;
        public readonly StatisticsViewData Data;
        public readonly StatisticsViewContext Context;

        public StatPopupView(StatCellContent statCellContent, StatisticsViewData data, StatisticsViewContext context)
        {
            StatCellContent = statCellContent;
            FilterId = statCellContent.EntityId;
            // Filter may be null. The header then reads "--" and no description is shown.
            Filter = FilterId.GetEntity<Filter>();
            Data = data;
            Context = context;
            Margin = new Thickness(8);

            AddChild(GetHeaderTextBlock(Filter?.Name ?? "--"));

            var grid = new Grid();
            grid.AddColumns(2);
            AddChild(grid).WithMargin(0, 8, 0, 0);
            // With no stat data, a zero value is shown instead of leaving the row out.
            var value = data.StatData?.StatValue ?? StatValueHelper.GetStatValue(0, 0);
            grid.AddRows(1);
            grid.AddChild(TitleTextBlock("Value"), 0, 0).AlignLeftCenter();
            // Example: 3 cases in 12 opportunities shows the value string, then "(3/12)", then "
            // 12" in the opportunities' font.
            grid.AddChild(StatTextBlock(value.ValueString + " (" + value.Cases.ToString(CultureInfo.InvariantCulture) + "/" + value.Opps.ToString(CultureInfo.InvariantCulture) + ")", value.Opps), 1, 0)
                .AlignLeftCenter().WithMargin(8, 0, 0, 0);
            // The Vs Hero row is added only after opportunities against the hero. It takes row 1,
            // which AddRows creates just before.
            if (data.StatData != null && data.StatData.VsHeroOpps > 0)
            {
                var vsHero = data.StatData.VsHeroStatValue;
                grid.AddRows(1);
                grid.AddChild(TitleTextBlock("Vs Hero"), 0, 1).AlignLeftCenter();
                grid.AddChild(StatTextBlock(vsHero.ValueString, vsHero.Opps), 1, 1).AlignLeftCenter().WithMargin(8, 0, 0, 0);
            }

            // A long description wraps within 300 units instead of widening the popup.
            if (ConfigPopupsOnStats.I.IsDescriptionVisible && !string.IsNullOrWhiteSpace(Filter?.Description))
                AddChild(TitleTextBlock(Filter.Description)).WithMargin(0, 8, 0, 0).Do(x => x.TextWrapping = TextWrapping.Wrap).Do(x => x.MaxWidth = 300);
        }

        /// <summary>Adds the element under the ones before it; returns the element.</summary>
        public T AddChild<T>(T element) where T : UIElement
        {
            Children.Add(element);
            return element;
        }

        public StackPanel AddHorizontalStackPanel()
        {
            return AddChild(new StackPanel { Orientation = Orientation.Horizontal });
        }

        public TextBlock GetHeaderTextBlock(string text)
        {
            return new TextBlock { Text = text, FontSize = 14, FontWeight = FontWeights.SemiBold, Foreground = Brushes.White };
        }

        public TextBlock TitleTextBlock(string text)
        {
            return new TextBlock { Text = text, FontSize = 12, Foreground = "#FFB0B0B0".ToBrush() };
        }

        /// <summary>The value with its opportunities after it, in the opportunities' font.</summary>
        public TextBlock StatTextBlock(string value, int opps)
        {
            var textBlock = new TextBlock { FontSize = 12, Foreground = Brushes.White };
            textBlock.Inlines.Add(value);
            textBlock.Inlines.Add(new System.Windows.Documents.Run(" " + opps.ToString(CultureInfo.InvariantCulture))
            {
                FontSize = Config.ConfigDataViewGeneral.I.OppsFontSize,
                Foreground = Config.ConfigDataViewGeneral.I.OppsForegroundBrush.ToBrush()
            });
            return textBlock;
        }

        /// <summary>A title such as "BX" before the value and its opportunities.</summary>
        public TextBlock StatTextBlock(string title, string value, int opps)
        {
            var textBlock = StatTextBlock(value, opps);
            // The title goes in front of the first inline, before the value. StatTextBlock always
            // adds inlines, so FirstInline is set.
            textBlock.Inlines.InsertBefore(textBlock.Inlines.FirstInline, new System.Windows.Documents.Run(title + " ") { Foreground = "#FFB0B0B0".ToBrush() });
            return textBlock;
        }
    }
}
