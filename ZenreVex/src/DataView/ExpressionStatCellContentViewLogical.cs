/*
 * Turns one expression-based stat cell into display text and a font color for a WPF text block,
 * and can attach a popup to it. The constructor runs Update once, so Text and FontOptions are
 * ready before GetRootView builds the element from them. Update evaluates the expression against
 * the game-type stat data, then colors the text from the cell's ranges.
 * OnColoraDependancyFilterDataChanged later recolors from a dependency stat and sets
 * RequiresUpdate, and GetRootView wires either a click popup or a hover popup whose factory is
 * GetPopupWindow.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Hud;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public class ExpressionStatCellContentViewLogical : TextBlockLogical
    {
        private readonly StatCellContent<ExpressionStat> _statCell;
        private readonly StatisticsViewData _data;
        private readonly StatisticsViewContext _context;
        private double? _value;
        private ExpressionStat _statExpression;
        
        public ExpressionStatCellContentViewLogical(StatCellContent<ExpressionStat> statCell, StatisticsViewData data, StatisticsViewContext context, bool isHud)
        {
            _statCell = statCell;
            _data = data;
            _context = context;
            Update();
        }

        /// <summary>
        /// Recolors from the dependency stat's current value. When no range matches or the color is
        /// unchanged, nothing is written and RequiresUpdate is left as it was, so a redraw is
        /// requested only on a real change.
        /// </summary>
        public void OnColoraDependancyFilterDataChanged()
        {
            var color = ColorRangesHelper.GetColor(_statCell.ColorRanges, _data.GameTypeStatData
                ?.GetStatData(_statCell.ColorRangesDependancyId)?.StatValueDouble());
            color = color ?? FontOptions.Foreground;
            
            if (color != null && color != FontOptions.Foreground)
            {
                FontOptions.Foreground = color;
                RequiresUpdate = true;
            }
        }

        public void Update()
        {
            // FontOptions is cloned so that the foreground changes below never alter the cell's
            // own options or the default instance.
            FontOptions = (_statCell.FontOptions ?? ZenreVex.Common.FontOptions.Default).Clone();
            _statExpression = MultyEntityExtensions.GetEntity<ExpressionStat>(_statCell.EntityId);

            var value = ExpressionHelper.TryEvaluate(_statExpression?.Expression, _data.GameTypeStatData);
            
            // Shows -- for a missing or NaN result, for board or hole-card stats while
            // restrictions apply, and for stats in a locked pack that was not purchased.
            if (value == null || double.IsNaN(Convert.ToDouble(value, CultureInfo.InvariantCulture))
                || _context.IsRestrictionsApllied && _statExpression != null
                    && (_statExpression.DependsOnBoard() || _statExpression.DependsOnHoleCardsPs())
                || _statExpression != null && _statExpression.IsLocked && !_context.IsPackPurchased(_statExpression.PackId))
            {
                Text = "--";
            }
            else if (double.IsInfinity(Convert.ToDouble(value, CultureInfo.InvariantCulture)))
            {
                Text = "∞";
            }
            else
            {
                var val = Convert.ToDouble(value, CultureInfo.InvariantCulture);

                if (ConfigDataViewGeneral.I.Display99InsteadOf100 && val.IsAlmostEqual(100))
                {
                    val = 99;
                }
                
                // For instance, with a one-decimal limit of 10, 7.46 becomes 7.5 and 23.6 becomes
                // 24. Values above 1000 are then replaced by the big-number format of their
                // truncated integer.
                Text = val < ConfigDataViewGeneral.I.MaxValueToDisplayOneDecimal 
                    ? Math.Round(val, 1).ToString(CultureInfo.InvariantCulture) 
                    : Math.Round(val).ToString(CultureInfo.InvariantCulture);
                
                if (val > 1000)
                {
                    Text = BigNumberHelper.GetFormatted((int) val);
                }
                
                if (_statCell.ColorRanges != null && _statCell.ColorRanges.Count > 0)
                {
                    // Colors by the raw result, not the 99 substitute. The block below recomputes
                    // the color whenever ranges exist, so its choice wins.
                    FontOptions.Foreground = ColorRangesHelper.GetColor(_statCell.ColorRanges, (double?) Convert.ToDouble(value, CultureInfo.InvariantCulture)) ?? FontOptions.Foreground;
                }
            }
            
            if (_statCell.ColorRanges == null || _statCell.ColorRanges.Count <= 0)
            {
                return;
            }
            
            // With restrictions applied, only the first two ranges take part and the cell's own
            // value, with null treated as 0, decides the color. Otherwise a non-zero dependency id
            // makes that other stat's value decide it.
            var colorRanges = _context.IsRestrictionsApllied ? _statCell.ColorRanges.Take(2).ToList()
                : _statCell.ColorRanges;

            FontOptions.Foreground = ColorRangesHelper.GetColor(colorRanges, _context.IsRestrictionsApllied || _statCell.ColorRangesDependancyId == 0 
                ? (double?) Convert.ToDouble(value ?? 0, CultureInfo.InvariantCulture) 
                : _data.GameTypeStatData?.GetStatData(_statCell.ColorRangesDependancyId)?.StatValueDouble()) ?? FontOptions.Foreground;
        }

        public override FrameworkElement GetRootView()
        {
            var returnElement = base.GetRootView().Cast<System.Windows.Controls.TextBlock>();

            returnElement.ToolTip = _statExpression?.Name;
            
            returnElement.LineStackingStrategy = System.Windows.LineStackingStrategy.BlockLineHeight;

            // With BlockLineHeight, a line height equal to the font size keeps each line exactly
            // as tall as the glyph size.
            returnElement.LineHeight = returnElement.FontSize;

            if (_statCell.IsPopupAssigned && _statCell.AssignedPopupId != 0)
            {
                if (ConfigStatsPopupGeneral.I.OpenAssignedPopupOnMouseClick)
                {
                    // Popups get a clone of the context with IsHud cleared, which leaves this
                    // cell's context unchanged.
                    StatsTableCellPopupHelper.AssignPopupOnClick(returnElement, _statCell.AssignedPopupId, _data, _context.Clone().Do(x => x.IsHud = false));
                }
                else
                {
                    new PopupTreeController(returnElement, GetPopupWindow,
                        ConfigStatsPopupGeneral.HoverDelay(_context.IsHud));
                }
            }

            return SetProperties(returnElement);
        }

        public override string ToString()
        {
            return $"{Text} [ES: {_statExpression?.Name}]";
        }

        private System.Windows.Window GetPopupWindow()
        {
            // No window is built for a HUD cell while HUD popups are disabled.
            if (_context.IsHud && HudManager.IsPopupsDisabled)
            {
                return null;
            }

            return StatsTableCellPopupHelper.GetAssignedPopupWindow(_statCell.AssignedPopupId, _data, _context.Clone().Do(x => x.IsHud = false));
        }
    }
}
