/*
 * Builds a distributable pack from the user's local filters, expression stats, HUD profiles and
 * popup profiles. LockConfig scans each kind's absolute folder recursively and loads each file. It
 * skips null, base, already locked and repeated-id objects, stamps the pack id and name plus
 * option-driven flags, and writes the result under a fresh folder in the current directory that
 * mirrors each kind's relative layout. Filters and expression stats are serialized and encrypted
 * with the pack key and IV; HUD and popup profiles are encrypted only when RemoveIfNotPurchased is
 * set. GetEncryptedFileName maps a source path into the output tree, and LockConfigResult carries
 * the per-kind counts back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using ClientServerCommon;
using Common;
using ZenreVex;
using ZenreVex.Common;
using ZenreVex.Model;

namespace LockConfig
{
    /// <summary>
    /// Settings for one run of LockConfig; a null MaxBb or MaxBuyIn means no limit is added to
    /// filters.
    /// </summary>
    public class LockConfigOptions
    {
        /// <summary>
        /// Stamped onto every written object and also placed, unescaped, in the output folder name.
        /// </summary>
        public string PackId;
        public string PackName;
        public double? MaxBb;
        public double? MaxBuyIn;
        public bool HideHudsPopupsInEditor;
        public bool HideFiltersInEditor;
        public bool HideDisplayOptionsInHudEditor;
        public bool HideAutoDescriptions;
        public bool RemoveIfNotPurchased;
        public bool HideExpressionStatsInEditor;
    }

    public class LockConfigHelper
    {
        /// <summary>
        /// Works in four passes, one per object kind, sharing one loader; each pass keeps its own
        /// id set, so an id may appear once per kind but not twice within a kind, and the returned
        /// counts include only objects actually written.
        /// </summary>
        public static LockConfigResult LockConfig(LockConfigOptions options)
        {
            // Output root is the current directory plus PackName[PackId]; e.g. name Pro and id
            // a1_p2 give a folder ending in Pro[a1_p2].
            var tempDir = string.Format("{0}\\{1}[{2}]", Environment.CurrentDirectory, options.PackName, options.PackId);

            // Deleting first keeps files from an earlier run of the same pack out of the new
            // output.
            DirectoryHelper.DeleteIfExists(tempDir);

            // The kind's relative dir is appended to the root, so each kind's layout under the
            // output mirrors its layout under its absolute dir.
            var outputFiltersDir = string.Format("{0}{1}", tempDir, PathsProvider.GetRelativeDir<Filter>());
            var outputExpressionStatsDir = string.Format("{0}{1}", tempDir, PathsProvider.GetRelativeDir<ExpressionStat>());
            // Only the filter root is created up front; every other output folder, including
            // nested subfolders, is created per file just before writing.
            DirectoryHelper.CreateIfNotExists(outputFiltersDir);

            // Called before any object is loaded or serialized by the passes below.
            ModelModule.LoadProtoMetadata();

            var locked = 0;

            var loadHelper = new SaveLoadObjectProto();
            // Recursive search, so filters in subfolders are included and keep their subfolder in
            // the output path.
            var filterPaths = Directory.GetFiles(PathsProvider.GetAbsoluteDir<Filter>(),"*" + PathsProvider.GetExtension<Filter>(), SearchOption.AllDirectories);

            var filterIds = new HashSet<int>();
            foreach (var initialFileName in filterPaths)
            {
                var filter = loadHelper.LoadObject<Filter>(initialFileName);

                // The first file met with a given id wins; later files with that id are skipped
                // uncounted, as are files that load as null, base objects and objects already
                // locked.
                if (filter == null || filter.IsBase || filter.IsLocked || filterIds.Contains(filter.Id))
                    continue;

                filter.PackId = options.PackId;
                filter.PackName = options.PackName;
                // Limits become hidden hand options only when set; the view model passes null
                // unless its checkbox is on and the value is above zero.
                if (options.MaxBb != null)
                    filter.HandOptions.Add(HandOptionParameters.BBHiddenRight, options.MaxBb.Value);
                if (options.MaxBuyIn != null)
                    filter.HandOptions.Add(HandOptionParameters.BuyInHiddenRight, options.MaxBuyIn.Value);
                if (options.HideAutoDescriptions)
                    filter.IsAutoDescriptionHidden = true;
                if (options.HideFiltersInEditor)
                    filter.IsHiddenInEditor = true;

                var toOutput = GetEncryptedFileName<Filter>(initialFileName, outputFiltersDir);

                DirectoryHelper.CreateIfNotExists(Path.GetDirectoryName(toOutput));
                // Serialize to protobuf bytes, then encrypt with the shared pack key and IV, so
                // the written file holds only ciphertext.
                File.WriteAllBytes(toOutput,
                    SymmetricCryptHelper.Encrypt(ProtoHelper.SerializeToBytes(filter), PacksProvider.Key, PacksProvider.IV));

                filterIds.Add(filter.Id);

                locked++;
            }

            //locked expression stats are always encrypted, no matter the options
            var lockedExpressionStats = new List<int>();
            var expressionStatPaths = Directory.GetFiles(PathsProvider.GetAbsoluteDir<ExpressionStat>(), "*" + PathsProvider.GetExtension<ExpressionStat>(), SearchOption.AllDirectories);

            foreach (var path in expressionStatPaths)
            {
                var expressionStat = loadHelper.LoadObject<ExpressionStat>(path);

                if (expressionStat == null || expressionStat.IsBase || expressionStat.IsLocked)
                    continue;

                // Duplicates are detected through this list, whose Count becomes
                // ExpressionStatsLocked, so it equals the number of stat files written.
                if (!lockedExpressionStats.Contains(expressionStat.Id))
                {
                    expressionStat.PackId = options.PackId;
                    expressionStat.PackName = options.PackName;

                    if (options.HideExpressionStatsInEditor)
                        expressionStat.IsHiddenInEditor = true;

                    var encryptedFilenName = GetEncryptedFileName<ExpressionStat>(path, outputExpressionStatsDir);
                    DirectoryHelper.CreateIfNotExists(Path.GetDirectoryName(encryptedFilenName));

                    File.WriteAllBytes(encryptedFilenName,
                        SymmetricCryptHelper.Encrypt(ProtoHelper.SerializeToBytes(expressionStat), PacksProvider.Key, PacksProvider.IV));

                    lockedExpressionStats.Add(expressionStat.Id);
                }
            }

            // Neither folder is created here; each pass creates the folder of every output file
            // just before writing it.
            var outputHudsDir = string.Format("{0}{1}", tempDir, PathsProvider.GetRelativeDir<HudProfile>());
            var outputPopupsDir = string.Format("{0}{1}", tempDir, PathsProvider.GetRelativeDir<PopupProfile>());

            var hudLocked = 0;
            var hudPaths = Directory.GetFiles(PathsProvider.GetAbsoluteDir<HudProfile>(), "*" + PathsProvider.GetExtension<HudProfile>(), SearchOption.AllDirectories);

            var hudIds = new HashSet<int>();
            foreach (var hudPath in hudPaths)
            {
                var hudProfile = loadHelper.LoadObject<HudProfile>(hudPath);

                if (hudProfile == null || hudProfile.IsBase || hudProfile.IsLocked || hudIds.Contains(hudProfile.Id))
                    continue;

                hudProfile.PackId = options.PackId;
                hudProfile.PackName = options.PackName;

                // Hiding the whole profile wins; cell and stat page display options are hidden
                // only when the profile itself stays visible.
                if (options.HideHudsPopupsInEditor)
                    hudProfile.IsHiddenInEditor = true;
                else
                if (options.HideDisplayOptionsInHudEditor)
                {
                    hudProfile.Popup.GetAllCells().ForEach(x=>x.IsDisplayOptionsHidden=true);
                    hudProfile.Popup.GetAllStatPageItems().ForEach(x=>x.IsDisplayOptionsHidden=true);
                }


                // The path is remapped inline rather than through GetEncryptedFileName because the
                // extension changes only in the encrypted branch below.
                var toOutput = hudPath.Replace(PathsProvider.GetAbsoluteDir<HudProfile>(), outputHudsDir);
                DirectoryHelper.CreateIfNotExists(Path.GetDirectoryName(toOutput));

                if (options.RemoveIfNotPurchased)
                {
                    // The flag is set before serializing so it is inside the encrypted payload; in
                    // the other branch it keeps its loaded value.
                    hudProfile.ShouldBeRemovedIfNotPurchased = true;
                    toOutput = toOutput.Replace(PathsProvider.GetExtension<HudProfile>(), PathsProvider.GetExtensionLocked<HudProfile>());
                    File.WriteAllBytes(toOutput, SymmetricCryptHelper.Encrypt(ProtoHelper.SerializeToBytes(hudProfile), PacksProvider.Key, PacksProvider.IV));
                }
                else
                {
                    // Written through the loader's own save with the original extension, without
                    // the pack key and IV.
                    loadHelper.SaveObject<HudProfile>(toOutput, hudProfile);
                }

                hudIds.Add(hudProfile.Id);

                hudLocked++;
            }


            var popupIds = new HashSet<int>();
            var popupLocked = 0;
            var popupPaths = Directory.GetFiles(PathsProvider.GetAbsoluteDir<PopupProfile>(), "*" + PathsProvider.GetExtension<PopupProfile>(), SearchOption.AllDirectories);


            // Same rules as the HUD pass, applied to popup profiles with their own folder, id set
            // and counter.
            foreach (var popupPath in popupPaths)
            {
                var popupProfile = loadHelper.LoadObject<PopupProfile>(popupPath);

                if (popupProfile == null || popupProfile.IsBase || popupProfile.IsLocked || popupIds.Contains(popupProfile.Id))
                    continue;

                popupProfile.PackId = options.PackId;
                popupProfile.PackName = options.PackName;

                if (options.HideHudsPopupsInEditor)
                    popupProfile.IsHiddenInEditor = true;
                else
                if (options.HideDisplayOptionsInHudEditor)
                {
                    popupProfile.Popup.GetAllCells().ForEach(x=>x.IsDisplayOptionsHidden=true);
                    popupProfile.Popup.GetAllStatPageItems().ForEach(x=>x.IsDisplayOptionsHidden=true);
                }

                var toOutput = popupPath.Replace(PathsProvider.GetAbsoluteDir<PopupProfile>(), outputPopupsDir);
                DirectoryHelper.CreateIfNotExists(Path.GetDirectoryName(toOutput));

                if (options.RemoveIfNotPurchased)
                {
                    // Set before encryption, as in the HUD pass, so the flag travels inside the
                    // encrypted bytes.
                    popupProfile.ShouldBeRemovedIfNotPurchased = true;
                    toOutput = toOutput.Replace(PathsProvider.GetExtension<PopupProfile>(), PathsProvider.GetExtensionLocked<PopupProfile>());
                    File.WriteAllBytes(toOutput, SymmetricCryptHelper.Encrypt(ProtoHelper.SerializeToBytes(popupProfile), PacksProvider.Key, PacksProvider.IV));
                }
                else
                {
                    loadHelper.SaveObject<PopupProfile>(toOutput, popupProfile);
                }

                popupIds.Add(popupProfile.Id);

                popupLocked++;
            }

            // Counts reflect only objects written in this run; skipped files add nothing.
            return new LockConfigResult{FiltersLocked = locked, HudProfilesLocked = hudLocked, PopupProfilesLocked = popupLocked, ExpressionStatsLocked = lockedExpressionStats.Count};
        }

        /// <summary>
        /// Swaps the kind's absolute dir for outputDir and its extension for the locked one; e.g. a
        /// file at the absolute dir plus sub\a with the normal extension becomes outputDir plus
        /// sub\a with the locked extension. String.Replace acts on every match in the path.
        /// </summary>
        public static string GetEncryptedFileName<T>(string initialFileName, string outputDir) where T : MultiEntity
        {
            return initialFileName.Replace(PathsProvider.GetAbsoluteDir<T>(), outputDir).Replace(
                PathsProvider.GetExtension<T>(), PathsProvider.GetExtensionLocked<T>());
        }
    }

    /// <summary>
    /// Per-kind counts of written objects, shown to the user after a run.
    /// </summary>
    public class LockConfigResult
    {
        public int FiltersLocked;
        public int PopupProfilesLocked;
        public int HudProfilesLocked;
        public int ExpressionStatsLocked;
    }

}
