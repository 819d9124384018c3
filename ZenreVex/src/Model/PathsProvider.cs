using System;
using System.Collections.Generic;
using System.IO;
using ZenreVex.Common;
using ZenreVex.RangeResearch;

namespace ZenreVex.Model
{
    /// <summary>
    /// Where each kind of entity is stored: a folder under Directories.Root with one file per
    /// entity, named by the entity's id and the kind's extension.
    /// </summary>
    public static class PathsProvider
    {
        public const string PopupProfileExtension = ".popup";
        public const string HudProfileExtenion = ".hud";
        public const string FilterGroupsExtension = ".fgr";

        public static readonly string BinDirectory = Path.DirectorySeparatorChar + "Bin";

        private static readonly Dictionary<Type, (string Folder, string Extension)> _places = new Dictionary<Type, (string Folder, string Extension)>
        {
            { typeof(Filter), ("Filters", ".flt") },
            { typeof(ExpressionStat), ("ExpressionStats", ".expr") },
            { typeof(Badge), ("Badges", ".badge") },
            { typeof(RangeReport), ("RangeReports", ".rrep") },
            { typeof(PopupProfile), ("PopupProfiles", PopupProfileExtension) },
            { typeof(HudProfile), ("HudProfiles", HudProfileExtenion) },
            { typeof(FilterGroup), ("FilterGroups", FilterGroupsExtension) },
            { typeof(PlayerAlias), ("PlayerAliases", ".alias") },
            { typeof(Template<FontOptions>), ("TemplatedFonts", ".font") },
            { typeof(Template<CellBackground>), ("TemplatedBackgrounds", ".bg") },
            { typeof(Template<BorderOptions>), ("TemplatedBorders", ".border") },
            { typeof(PlayerColorMarker), ("PlayerColorMarkers", ".marker") },
            { typeof(PlayerQuickNotes), ("QuickNotes", ".qnotes") },
            { typeof(DataModel.PlayerNotes), ("PlayerNotes", ".notes") },
        };

        /// <summary>
        /// The folder relative to Directories.Root, beginning with a separator, e.g. "\Filters".
        /// </summary>
        public static string GetRelativeDir<T>()
        {
            return Path.DirectorySeparatorChar + _places[typeof(T)].Folder;
        }

        public static string GetAbsoluteDir<T>()
        {
            return Directories.Root + GetRelativeDir<T>();
        }

        public static string GetExtension<T>()
        {
            return _places[typeof(T)].Extension;
        }

        /// <summary>
        /// The extension of an encrypted pack file: "l" put after the dot, e.g. ".hud" gives
        /// ".lhud", so a search for the plain extension never finds the locked files.
        /// </summary>
        public static string GetExtensionLocked<T>()
        {
            return GetExtensionLocked(GetExtension<T>());
        }

        public static string GetExtensionLocked(string extension)
        {
            return ".l" + extension.Substring(1);
        }
    }
}
