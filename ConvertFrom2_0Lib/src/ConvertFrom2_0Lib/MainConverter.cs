/*
 * Runs the whole migration from old data files in a fixed sequence: filter groups, filters, HUD
 * profiles, popups, fonts, single-file configs, color markers, then notes. ConvertConfig handles
 * the bet sizing, board groups, postflop diagram and color markers configs. Only bet sizing is
 * loaded with the protobuf service.
 */
using Common;
using System;
using System.Runtime.CompilerServices;

namespace ConvertFrom2_0Lib
{
  public class MainConverter
  {
    [MethodImpl]
    public void Convert()
    {
      new FilterGroupsConverter().ConvertFilterGroups();
      FilterConverter.ConvertFilters();
      new PopupConverter().ConvertHudProfiles();
      new PopupConverter().ConvertPopups();
      new TemplatesConverter().ConvertFonts();
      this.ConvertConfig();
      // Runs after ConvertConfig, so the color markers config file is migrated before per-player
      // markers look up ConfigColorMarkers.I.
      new ColorMarkersConverter().ConvertColorMarkers();
      NotesConverter.ConvertAllNotes();
    }

    [MethodImpl]
    public void ConvertConfig()
    {
      ConfigConverter.ConvertConfig<ConvertFrom2_0Lib.Old.ConfigBetSizing, ZenreVex.Config.ConfigBetSizing>("\\Config\\betSizing.cg", new SaveLoadObjectProto());
      ConfigConverter.ConvertConfig<ConvertFrom2_0Lib.Old.ConfigBoardGroups, ZenreVex.Config.ConfigBoardGroups>(@"\Config\boardGroups.cg");
      ConfigConverter.ConvertConfig<ConvertFrom2_0Lib.Old.ConfigPostflopDiagramGroups, ZenreVex.Config.ConfigPostflopDiagram>(@"\Config\postflopGroups.cg");
      ConfigConverter.ConvertConfigColorMarkers();
    }
  }
}
