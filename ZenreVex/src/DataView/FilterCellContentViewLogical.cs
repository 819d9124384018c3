/*
 * Builds and refreshes a WPF TextBlock that shows one filter statistic in a stats table cell: its
 * value, optionally its opportunity count, and an underlined "vs hero" variant. Update derives all
 * display state (strings, flags, opacities and fonts) from the cell settings, the stat data and
 * the context. UpdateRootView turns that state into plain text or a sequence of runs. GetRootView
 * creates the TextBlock, wires hover or click popups and then renders it. The two change handlers
 * recompute or recolor and set RequiresUpdate so the view is redrawn; the constructor calls Update
 * first, so state exists before any rendering.
 */
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Hud;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
  public class FilterCellContentViewLogical : FrameworkElementLogical
  {
    /// <summary>
    /// Scope ids handed, together with the entity id, to the stat note marker controller.
    /// </summary>
    private readonly int _bbScopeId;
    private readonly int _positionScopeId;
    private readonly int _statScopeId1;
    private readonly int _statScopeId2;
    private readonly Filter _filter;
    /// <summary>
    /// Font and VsHeroFont are fresh clones on each Update, so recoloring them never alters the
    /// cell's own FontOptions.
    /// </summary>
    public FontOptions Font;
    public FontOptions VsHeroFont;
    public string StatValueString;
    public bool ShowOpportunities;
    public int Opportunities;
    public FontOptions OpportunitiesFontOptions;
    public bool ShowVsHeroStatValue;
    public bool SubstituteByVsHero;
    public bool ShowVsHeroOpportunities;
    public string StatValueStringVsHero;
    public int OpportunitiesVsHero;
    private StatCellContent _statCellContent;
    private StatisticsViewData _data;
    private StatisticsViewContext _context;
    /// <summary>
    /// Opacities for the main and vs hero values; Update lowers them to the small-sample opacity
    /// for missing stats or low opportunity counts.
    /// </summary>
    private double Opacity = 1;
    private double VsHeroOpacity = 1;

    /// <summary>
    /// True when restrictions apply and the filter depends on the board or on hole cards; such a
    /// cell shows "--" and gets no default popup.
    /// </summary>
    private bool _isLocked;

    public FilterCellContentViewLogical(StatCellContent statCellContent, StatisticsViewData data, StatisticsViewContext context, int column, int row, int columnSpan, int rowSpan)
    {
      // The filter is resolved once here; when it is null the cell always shows "--" and ToString
      // prints "null".
      _filter = statCellContent.EntityId.GetEntity<Filter>();
      Update(statCellContent, data, context);
    }

    /// <summary>
    /// Recolors from a separate dependency stat. The early return skips a redraw when no range
    /// matched or both fonts already have that color.
    /// </summary>
    public void OnColoraDependancyFilterDataChanged()
    {
      var color = ColorRangesHelper.GetColor(
        _statCellContent.ColorRanges,
        _data.GameTypeStatData?.GetStatData(_statCellContent.ColorRangesDependancyId)?.StatValueDouble());
      if (color == null || (color == Font.Foreground && color == VsHeroFont?.Foreground))
        return;

      Font.Foreground = color;
      if (VsHeroFont != null)
        VsHeroFont.Foreground = color;

      RequiresUpdate = true;
    }

    /// <summary>
    /// Keeps _data when it already carries stat data, otherwise passes a clone given this entity's
    /// stat from GameTypeStatData.
    /// </summary>
    public void OnFilterDataChanged()
    {
      Update(
          _statCellContent,
          _data.StatData != null ? _data : _data.Clone().WithStatData(_data.GameTypeStatData.GetStatData(_statCellContent.EntityId)),
          _context);
      RequiresUpdate = true;
    }

    public void Update(StatCellContent statCellContent, StatisticsViewData data, StatisticsViewContext context)
    {
      _statCellContent = statCellContent;
      _data = data;
      _context = context;

      Font = (statCellContent.FontOptions ?? FontOptions.Default).Clone();
      VsHeroFont = Font.Clone();
      VsHeroFont.IsUnderlined = true;
      VerticalAlignment = statCellContent.VerticalAlignment;
      HorizontalAlignment = statCellContent.HorizontalAlignment;

      _isLocked = _context.IsRestrictionsApllied && _filter != null && (_filter.DependsOnBoard() || _filter.DependsOnHoleCardsPs());

      // A locked cell gets a null stat, which sends it down the "--" branch.
      var stat = _isLocked ? null : data.GameTypeStatData?.GetStatData(statCellContent.EntityId);

      // && binds tighter than ||, so the last test reads "filter locked and its pack not
      // purchased".
      if (stat == null || _filter == null || _filter.IsLocked && !context.IsPackPurchased(_filter.PackId))
      {
        StatValueString = "--";
        Opacity = ConfigDataViewGeneral.I.StatOpacityInCaseOfSmallSample;
      }
      else
      {
        // Example: with MaxOppsToEnableStatOpacity 10 and 4 opportunities, the value is drawn at
        // the small-sample opacity.
        if (stat.Opportunities < ConfigDataViewGeneral.I.MaxOppsToEnableStatOpacity)
          Opacity = ConfigDataViewGeneral.I.StatOpacityInCaseOfSmallSample;
        var statValue = StatValueHelper.GetStatValue(stat.Cases, stat.Opportunities);
        StatValueString = statValue.ValueString;
        Opportunities = statValue.Opps;
        // Opportunities show only up to MaxOppsToShowOpps; the HUD setting is consulted only when
        // the context is a HUD.
        ShowOpportunities = statValue.Opps <= ConfigDataViewGeneral.I.MaxOppsToShowOpps
                                && (!context.IsHud || ConfigHudDataView.I.ShowOpportunities);
        OpportunitiesFontOptions = new FontOptions
                                   {
                                       FontSize = ConfigDataViewGeneral.I.OppsFontSize,
                                       Foreground = ConfigDataViewGeneral.I.OppsForegroundBrush
                                   };

        var vsHeroStat = StatValueHelper.GetStatValue(stat.VsHeroCases, stat.VsHeroOpps);
        // Substitution replaces the main value entirely. It needs a vs hero value, no opt-out on
        // the cell, a context outside hero's statistics mode, auto vs hero enabled for HUD or
        // popup, and enough vs hero opportunities. Example: with a minimum of 20, 25 vs hero
        // opportunities qualify.
        SubstituteByVsHero = vsHeroStat.Value.HasValue && !_statCellContent.DoNotSubstituteByVsHeroStat
            && !_context.IsHerosStatisticsMode && (context.IsHud ? ConfigHudDataView.I.ShowAutoVsHero : ConfigPopupDataView.I.ShowAutoVsHero)
            && vsHeroStat.Opps >= (context.IsHud ? ConfigHudDataView.I.MinOppsToSubstituteByAutoVsHero : ConfigPopupDataView.I.MinOppsToSubstituteByAutoVsHero);
        ShowVsHeroOpportunities = vsHeroStat.Opps <= ConfigDataViewGeneral.I.MaxOppsToShowOpps
                                      && (!context.IsHud || ConfigHudDataView.I.ShowOpportunities);
        StatValueStringVsHero = vsHeroStat.ValueString;
        // Appending the vs hero value in brackets uses its own opt-out and minimum and does not
        // check hero's statistics mode.
        ShowVsHeroStatValue = vsHeroStat.Value.HasValue && !_statCellContent.DoNotShowVsHeroStatInScopes
            && (context.IsHud ? ConfigHudDataView.I.ShowAutoVsHero : ConfigPopupDataView.I.ShowAutoVsHero)
            && vsHeroStat.Opps >= (context.IsHud ? ConfigHudDataView.I.MinOppsToShowAutoVsHero : ConfigPopupDataView.I.MinOppsToShowAutoVsHero);
        OpportunitiesVsHero = vsHeroStat.Opps;
        if (OpportunitiesVsHero < ConfigDataViewGeneral.I.MaxOppsToEnableStatOpacity)
          VsHeroOpacity = ConfigDataViewGeneral.I.StatOpacityInCaseOfSmallSample;
      }

      if (statCellContent.ColorRanges != null && statCellContent.ColorRanges.Count > 0)
      {
        // Dependency id 0 means the colors come from this cell's own stat and vs hero values.
        if (statCellContent.ColorRangesDependancyId == 0)
        {
          // Under restrictions only the first two ranges are used. A null result keeps the current
          // foreground, and a null stat passes a null value.
          Font.Foreground = ColorRangesHelper.GetColor(context.IsRestrictionsApllied ? statCellContent.ColorRanges.Take(2).ToList() : statCellContent.ColorRanges, stat?.StatValue?.Value)
                           ?? Font.Foreground;
          VsHeroFont.Foreground = ColorRangesHelper.GetColor(context.IsRestrictionsApllied ? statCellContent.ColorRanges.Take(2).ToList() : statCellContent.ColorRanges, stat?.VsHeroStatValue?.Value)
                                 ?? VsHeroFont.Foreground;
        }
        else if (!context.IsRestrictionsApllied)
        {
          Font.Foreground = ColorRangesHelper.GetColor(context.IsRestrictionsApllied ? statCellContent.ColorRanges.Take(2).ToList() : statCellContent.ColorRanges, _data.GameTypeStatData?.GetStatData(statCellContent.ColorRangesDependancyId)?.StatValueDouble())
                           ?? Font.Foreground;
          VsHeroFont.Foreground = ColorRangesHelper.GetColor(context.IsRestrictionsApllied ? statCellContent.ColorRanges.Take(2).ToList() : statCellContent.ColorRanges, _data.GameTypeStatData?.GetStatData(statCellContent.ColorRangesDependancyId)?.StatValueDouble())
                                 ?? VsHeroFont.Foreground;
        }
      }
    }

    public override FrameworkElement UpdateRootView(FrameworkElement rootView)
    {
      // rootView must be a TextBlock, otherwise the cast throws. Clearing Inlines stops repeated
      // renders from appending duplicate runs.
      var textBlock = (TextBlock)rootView;
      textBlock.Inlines.Clear();
      // Range research reports get no note marker.
      if (!_context.IsRangeResearchReport)
      {
        StatNoteMarkerVisibilityController.SetStatNoteMarkerVisibilityController(
            textBlock,
            new StatNoteMarkerVisibilityController(textBlock, _data, _statCellContent.EntityId, _bbScopeId, _positionScopeId, _statScopeId1, _statScopeId2));
      }

      if (!SubstituteByVsHero)
      {
        // With nothing extra to show, Text is set directly. The foreground is rebuilt from the
        // brush's string form so the opacity can be applied.
        if (!ShowOpportunities && !ShowVsHeroStatValue)
        {
          textBlock.Text = this.StatValueString;
          textBlock.WithFontOptions(Font);
          textBlock.Foreground = (textBlock.Foreground?.ToString() ?? FontOptions.Default.Foreground).ToBrush(Opacity);
          return textBlock;
        }

        textBlock.Inlines.Add(new Run(StatValueString).WithFontOptions(Font).WithForegroundOpacity(Opacity));
      }
      else
      {
        // The substituted value is prefixed with a space, and its opportunities follow without
        // brackets. The early return skips the main opportunities and the bracketed vs hero block.
        textBlock.Inlines.Add(new Run(" " + StatValueStringVsHero).WithFontOptions(VsHeroFont).WithForegroundOpacity(VsHeroOpacity));
        if (ShowVsHeroOpportunities)
        {
          textBlock.Inlines.Add(new Run(OpportunitiesVsHero.ToString(CultureInfo.InvariantCulture)).WithFontOptions(OpportunitiesFontOptions).WithForegroundOpacity(VsHeroOpacity));
        }

        return textBlock;
      }
      if (ShowOpportunities)
      {
        // Example: with IsOpportunitiesInScopes, 7 opportunities render as "(7)", otherwise as
        // "7"; concatenating null adds nothing.
        textBlock.Inlines.Add(new Run((ConfigDataViewGeneral.I.IsOpportunitiesInScopes ? "(" : null) + Opportunities.ToString(CultureInfo.InvariantCulture)
                                      + (ConfigDataViewGeneral.I.IsOpportunitiesInScopes ? ")" : null)).WithFontOptions(OpportunitiesFontOptions).WithForegroundOpacity(Opacity));
      }

      // Example of the full sequence: value "45", opportunities 7, vs hero "52" with 3
      // opportunities gives "45(7)(52(3))".
      if (ShowVsHeroStatValue)
      {
        textBlock.Inlines.Add(new Run("(").WithFontOptions(Font).WithForegroundOpacity(VsHeroOpacity));
        textBlock.Inlines.Add(new Run(StatValueStringVsHero).WithFontOptions(VsHeroFont).WithForegroundOpacity(VsHeroOpacity));

        if (ShowVsHeroOpportunities)
        {
          textBlock.Inlines.Add(new Run((ConfigDataViewGeneral.I.IsOpportunitiesInScopes ? "(" : null) + OpportunitiesVsHero.ToString(CultureInfo.InvariantCulture)
                                        + (ConfigDataViewGeneral.I.IsOpportunitiesInScopes ? ")" : null)).WithFontOptions(OpportunitiesFontOptions).WithForegroundOpacity(VsHeroOpacity));
        }

        textBlock.Inlines.Add(new Run(")").WithFontOptions(Font).WithForegroundOpacity(VsHeroOpacity));
      }

      return textBlock;
    }

    public override FrameworkElement GetRootView()
    {
      var textBlock = new TextBlock();
      // The assigned popup opens on hover unless click mode is configured. Otherwise an unlocked
      // cell gets the default stat popup, unless an assigned popup exists and config hides the
      // default one.
      if (_statCellContent.IsPopupAssigned && _statCellContent.AssignedPopupId != 0
          && !ConfigStatsPopupGeneral.I.OpenAssignedPopupOnMouseClick)
      {
        new PopupTreeController(
          textBlock,
          () => GetAssignedPopupWindow(),
          ConfigStatsPopupGeneral.HoverDelay(_context.IsHud));
      }
      else if (!_isLocked)
      {
        if (_statCellContent.AssignedPopupId == 0
            || !ConfigStatsPopupGeneral.I.HideDefaultPopupIfAssigned)
        {
          new PopupTreeController(
            textBlock,
            () => GetStatPopupWindow(),
            ConfigStatsPopupGeneral.HoverDelay(_context.IsHud));
        }
      }

      if (_statCellContent.IsPopupAssigned && _statCellContent.AssignedPopupId != 0 && ConfigStatsPopupGeneral.I.OpenAssignedPopupOnMouseClick)
      {
        // The context is cloned with IsHud false so the popup is built as a non-HUD view while the
        // cell's own context stays unchanged.
        StatsTableCellPopupHelper.AssignPopupOnClick(textBlock, _statCellContent.AssignedPopupId, _data, _context.Clone().Do(x => x.IsHud = false));
      }

      UpdateRootView(textBlock);

      // BlockLineHeight with LineHeight equal to the font size stacks each line at exactly that
      // height, whatever the size of the opportunity runs.
      textBlock.LineHeight = Font.FontSize;
      textBlock.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;

      return this.SetProperties(textBlock);
    }

    public override string ToString()
    {
      // Example: "45 52h[name]" when the vs hero value is appended, "45 [name]" when it is not,
      // and "52h[name]" when it substitutes the main value.
      string s;
      s = null;
      if (SubstituteByVsHero)
      {
        s = StatValueStringVsHero + "h";
      }
      else
      {
        s = StatValueString + " " + (ShowVsHeroStatValue ? StatValueStringVsHero + "h" : null);
      }

      s += "[" + (_filter != null ? _filter.Name : "null") + "]";
      return s;
    }

    private Window GetAssignedPopupWindow()
    {
      // The controller calls this through a lambda, so the popups-disabled check happens on each
      // hover, not once at creation.
      return _context.IsHud && HudManager.IsPopupsDisabled
                 ? null
                 : StatsTableCellPopupHelper.GetAssignedPopupWindow(_statCellContent.AssignedPopupId, _data, _context.Clone().Do(x => x.IsHud = false));
    }

    private Window GetStatPopupWindow()
    {
      // Fresh stat data for this entity is attached to a clone, leaving the stored data untouched.
      return _context.IsHud && HudManager.IsPopupsDisabled
                 ? null
                 : StatsTableCellPopupHelper.GetFilterStatPopupWindow(
                   _statCellContent,
                   _data.Clone().WithStatData(_data.GameTypeStatData.GetStatData(_statCellContent.EntityId)),
                   _context.Clone().Do(x => x.IsHud = false));
    }
  }
}
