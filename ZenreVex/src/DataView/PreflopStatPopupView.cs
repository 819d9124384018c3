/*
 * Builds the body of a preflop stat popup by adding a preflop range diagram and then a bet sizing
 * grid under what the base popup already shows. Two config flags decide whether the diagram
 * section holds one diagram or two side by side. The grid reads the bet sizing data set of the
 * stat data, keyed by each option's short id, and leaves out sizes with no cases. Each shown size
 * can also carry hero follow-up action columns. Data, Context, Filter and FilterId come from the
 * base class.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public class PreflopStatPopupView : StatPopupView
    {
        public PreflopStatPopupView(StatCellContent statCellContent, StatisticsViewData data, StatisticsViewContext context)
            : base(statCellContent, data, context)
        {
            // Adds the diagram before the bet sizing section, so it appears above it in the popup.
            AddPreflopDiagram();
            AddBetSizing();
        }

        private void AddPreflopDiagram()
        {
            // Asks for the largest allowed diagram size, scoped to this popup's filter.
            var options = new PreflopDiagramOptions
            {
                SizeId = PreflopDiagramAllowedSizes.GetMaxSize().Id,
                FilterId = FilterId
            };

            // Shows two diagrams only when both flags are set; the two get opposite flag arrays,
            // {false, true} and {true, false}.
            if (ConfigPreflopDiagram.I.DisplayAlternativeRangeInStatInfo && ConfigPreflopDiagram.I.SeparateAlternativeRangeInStatInfo)
            {
                this
                    .AddHorizontalStackPanel()
                    .WithChildren(
                        new PreflopDiagramViewLogical(options, Data, Context, false, 0, new[] { false, true }).GetRootView().PackIntoClippingBorder(),
                        new PreflopDiagramViewLogical(options, Data, Context, false, 0, new[] { true, false }).GetRootView().PackIntoClippingBorder().WithMargin(16, 0, 0, 0)
                    )
                    .AlignToLeft()
                    .WithMargin(0, 8, 0, 0);
            }
            else
            {
                // Passes null as the flag array, so there is a single diagram.
                this
                    .AddChild(new PreflopDiagramViewLogical(options, Data, Context, false, 0, null).GetRootView().PackIntoClippingBorder())
                    .AlignToLeft()
                    .WithMargin(0, 8, 0, 0);
            }

        }

        protected void AddBetSizing()
        {
            List<BetSizingOption> betSizingOptions = Filter.GetBetSizingOptions();

            // With no options, no header or grid is added at all.
            if (betSizingOptions.Count == 0)
                return;

            
            AddChild(GetHeaderTextBlock("Bet Sizing")).WithMargin(0, 16, 0, 0);

            Grid grid = new Grid();
            // Column 0 holds the size description, 1 the stat value, 2 the fold/call/raise triple
            // and 3 the bet/check pair.
            grid.AddColumns(4);

            AddChild(grid).WithMargin(0, 8, 0, 0);

            int rowIndex = 0;

            // Without a data set the header and an empty grid still appear.
            if (Data.StatData.BetSizingDataSet != null)
            {

            for (int optionIndex = 0; optionIndex < betSizingOptions.Count; optionIndex++)
            {
                BetSizingOption betSizingOption = betSizingOptions[optionIndex];
                StatValue statValue = Data.StatData.BetSizingDataSet.GetStatValue(betSizingOption.IdShort);

                // A skipped size adds no row and leaves rowIndex unchanged, so the next shown size
                // takes the same row.
                if (statValue.Cases == 0)
                    continue;

                // The row must exist before children are placed at rowIndex.
                grid.AddRows(1);

                grid.AddChild(TitleTextBlock(betSizingOption.Description), 0, rowIndex).AlignLeftCenter();

                // Hovering the value shows a diagram for this bet size only.
                grid
                    .AddChild(
                        StatTextBlock(statValue.ValueString, statValue.Opps),
                        1,
                        rowIndex)
                    .AlignLeftCenter()
                    .WithPreflopDiagramOnHover(
                        new Model.PreflopDiagramOptions(FilterId), 
                        Data,
                        Context,
                        false,
                        betSizingOption.IdShort)
                    .WithMargin(8, 0, 0, 0);

                // A missing follow-up entry leaves columns 2 and 3 empty for this row.
                NextHerosActionsStatData heroNextActionStatData = Data.StatData.BetSizingDataSet.GetNexHerosAction(betSizingOption.IdShort);

                if (heroNextActionStatData != null)
                {
                    grid
                        .AddChild(
                            StatTextBlock(
                                "→ FCR",
                                $"{heroNextActionStatData.HeroFoldsValue.ValueString}/{heroNextActionStatData.HeroCallsValue.ValueString}/{heroNextActionStatData.HeroRaisesValue.ValueString}",
                                heroNextActionStatData.HeroFoldsValue.Opps),
                            2,
                            rowIndex)
                        .WithMargin(8, 0, 0, 0);

                    grid
                       .AddChild(
                           StatTextBlock(
                               "BX",
                               $"{heroNextActionStatData.HeroBetsValue.ValueString}/{heroNextActionStatData.HeroChecksValue.ValueString}",
                               heroNextActionStatData.HeroChecksValue.Opps),
                           3,
                           rowIndex)
                       .WithMargin(16, 0, 0, 0);
                }

                // Counts only rows actually added, so grid rows stay dense.
                rowIndex += 1;
            }
            }
        }
    }
}
