/*
 * Loads the application's stored entities at startup and registers each repository, factory and
 * helper in the Workflow service registry so other code can resolve them by type. Initialize sets
 * up protobuf metadata for Point and Rect before any repository is read through the protobuf-based
 * loaders. Filters, badges, expression stats and range reports go through a tree-based loader that
 * builds a root folder tree and derives the repository from it. The other types go through
 * directory-based loaders that read files by extension. Both paths log how many objects were
 * loaded and send counts to telemetry.
 */
namespace ZenreVex.Model
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;

    using Common;
    using Common.UndoRedo.Sujan;
    using Config;
    using global::Common;
    using global::Common.ObjectCopier;
    using Gurock.SmartInspect;
    using HudBase;
    using RangeResearch;
    using Telemetry;

    public class ModelModule
    {
        /// <summary>
        /// Guard flag that makes LoadProtoMetadata do its work only on the first call per process;
        /// later calls return without touching the type model.
        /// </summary>
        public static bool IsProtoMetadataLoaded;

        public void Initialize()
        {
            // Metadata comes first so the runtime type model knows Point and Rect before any
            // repository is deserialized.
            LoadProtoMetadata();
            LoadRepositories();
        }

        public void LoadRepositories()
        {
            // This overload builds a sync manager, a root folder tree and the repository, but
            // registers no factory.
            LoadMultiEntitiesWithDialogs<Filter>();
            LoadMultiEntitiesWithDialogs<Badge>();
            LoadMultiEntitiesWithDialogs<ExpressionStat>();
            LoadMultiEntitiesWithDialogs<RangeReport>();

            // The four need their factories registered here because the tree-based loader does not
            // register one; both service keys resolve to the same instance.
            RegisterFactory<Filter>();
            RegisterFactory<Badge>();
            RegisterFactory<ExpressionStat>();
            RegisterFactory<RangeReport>();
            // The loader call registers a generic FactoryWithDialogs under both factory keys for
            // this type; the specialized PopupProfileFactory is registered under the same two keys
            // after it.
            LoadMultiEntitiesWithDialogs<PopupProfile>(
                PathsProvider.GetRelativeDir<PopupProfile>(),
                PathsProvider.PopupProfileExtension,
                "PopupProfiles");

            LoadMultiEntitiesWithDialogs<HudProfile>(
                PathsProvider.GetRelativeDir<HudProfile>(),
                PathsProvider.HudProfileExtenion,
                "HudProfiles");

            // A single factory instance is registered under both keys, so resolving either key
            // gives the same object.
            var popupProfileFactory = new PopupProfileFactory(new ObjectCopierProto(), GlobalConfig.AllowCreateBaseEntities);
            Workflow.RegisterInstance<Factory<PopupProfile>>(popupProfileFactory);
            Workflow.RegisterInstance<FactoryWithDialogs<PopupProfile>>(popupProfileFactory);

            var hudProfileFactory = new HudProfileFactory(new ObjectCopierProto(), GlobalConfig.AllowCreateBaseEntities);
            Workflow.RegisterInstance<Factory<HudProfile>>(hudProfileFactory);
            Workflow.RegisterInstance<FactoryWithDialogs<HudProfile>>(hudProfileFactory);

            LoadMultiEntitiesWithDialogs<FilterGroup>(
                PathsProvider.GetRelativeDir<FilterGroup>(),
                PathsProvider.FilterGroupsExtension,
                "FilterGroups");

            LoadMultiEntitiesWithDialogs<PlayerAlias>(
                PathsProvider.GetRelativeDir<PlayerAlias>(),
                PathsProvider.GetExtension<PlayerAlias>(),
                "PlayerAliases");

            // Templates use LoadEntities, which registers a plain Factory with no copier and no
            // dialogs variant.
            LoadEntities<Template<FontOptions>>(
                PathsProvider.GetRelativeDir<Template<FontOptions>>(),
                PathsProvider.GetExtension<Template<FontOptions>>(),
                "TemplatedFonts");
            LoadEntities<Template<CellBackground>>(
                PathsProvider.GetRelativeDir<Template<CellBackground>>(),
                PathsProvider.GetExtension<Template<CellBackground>>(),
                "TemplatedBackgrounds");
            LoadEntities<Template<BorderOptions>>(
                PathsProvider.GetRelativeDir<Template<BorderOptions>>(),
                PathsProvider.GetExtension<Template<BorderOptions>>(),
                "TemplatedFonts");

            // Load returns a base type, so the cast restores the concrete type used as the
            // registry key; a result of another type would register null.
            Workflow.RegisterInstance(new FilterIdRepository().Load() as FilterIdRepository);
            Workflow.RegisterInstance(new FilterGroupsIdRepository().Load() as FilterGroupsIdRepository);
            var quickNotesRepository = new QuickNotesRepository();
            quickNotesRepository.LoadAll();
            Workflow.RegisterInstance(quickNotesRepository);
            // Sums the notes across every repository entry; for example, two entries with 3 and 5
            // notes report 8.
            Telemetric.Main.TrackMetric(
                "Quick notes count",
                quickNotesRepository.Values.Sum(x => x.Value.QuickNotes.Count));
            Workflow.RegisterInstance(new PopupProfileProxyProvider());
            Workflow.RegisterInstance(new HudProfileProxyProvider());
            Workflow.RegisterInstance(new FilterCheckProxyProvider());
            Workflow.RegisterInstance(new FilterGroupProxyProvider());
            Workflow.RegisterInstance<IProfileForGametypeProvider>(new ProfilesForGametypeProvider());
        }

        /// <summary>
        /// Load Proto meta for runtime model
        /// </summary>
        public static void LoadProtoMetadata()
        {
            if (!IsProtoMetadataLoaded)
            {
                // Passing false turns off automatic member discovery, and the listed members get
                // field numbers in order: X=1, Y=2, and for Rect Width=3, Height=4. Reordering
                // them changes the stored format.
                ProtoBuf.Meta.RuntimeTypeModel.Default.Add(typeof(Point), false).Add("X", "Y");
                ProtoBuf.Meta.RuntimeTypeModel.Default.Add(typeof(Rect), false).Add("X", "Y", "Width", "Height");
                IsProtoMetadataLoaded = true;
            }
        }

        /// <summary>
        /// Public wrapper that uses the PathsProvider directory and extension for T and the type
        /// name as the section.
        /// </summary>
        public static void LoadMultiEntities<T>(bool includeSubDirectories = false)
            where T : MultiEntity, new()
        {
            LoadMultiEntitiesWithDialogs<T>(
                PathsProvider.GetRelativeDir<T>(),
                PathsProvider.GetExtension<T>(),
                typeof(T).Name,
                includeSubDirectories);
        }

        /// <summary>
        /// Gives a tree-loaded type the factory that its loader does not register.
        /// </summary>
        private static void RegisterFactory<T>()
            where T : MultiEntity
        {
            var factory = new FactoryWithDialogs<T>(new ObjectCopierProto(), GlobalConfig.AllowCreateBaseEntities);
            Workflow.RegisterInstance<Factory<T>>(factory);
            Workflow.RegisterInstance<FactoryWithDialogs<T>>(factory);
        }

        private void LoadMultiEntitiesWithDialogs<T>()
            where T : MultiEntity
        {
            var sw = Stopwatch.StartNew();
            // The trees sync manager is created first and the files sync manager registered before
            // the root folder, because the observer proxy takes one directly and resolves the
            // other from Workflow.
            var treeSyncManager = new TreesSyncManager<T>();
            Workflow.RegisterInstance(new TreesFilesSyncManager<T>());
            Workflow.RegisterInstance(treeSyncManager);
            var rootFolder = new MultiEntityRootFolder<T>(
                PathsProvider.GetRelativeDir<T>(),
                new UndoRedoManager(),
                new TreeItemObserverProxy(treeSyncManager, Workflow.Get<TreesFilesSyncManager<T>>()));
            treeSyncManager.Add(rootFolder);
            // The tree has to be loaded before the repository is built from it; otherwise the
            // repository would be built from an unloaded root folder.
            rootFolder.LoadTree();
            Workflow.RegisterInstance(rootFolder);
            var repo = rootFolder.LoadRepositoryFromRootFolder();
            Workflow.RegisterInstance(repo);
            Logger.Main.LogMessage($"{repo.ListObjects.Count} {typeof(T).Name} loaded for {sw.Elapsed}");
            sw.Stop();
            Telemetric.Main.TrackMetric($"{typeof(T).Name}s total", repo.ListObjects.Count);
            // Custom means not base and not from a pack; 10 objects with 6 base and 2 from packs
            // count as 2 custom.
            Telemetric.Main.TrackMetric($"Custom {typeof(T).Name}s count", repo.ListObjects.Count(x => !x.IsBase && x.PackId == null));
        }

        private static void LoadMultiEntitiesWithDialogs<T>(string relativePath, string extension, string section, bool includeSubDirectories = false)
            where T : MultiEntity, new()
        {
            var sw = Stopwatch.StartNew();
            // Source and bin directories are both under Directories.Root, and
            // includeSubDirectories is passed through to Load.
            var repo = new Repository<T>(new SaveLoadObjectProto(), Directories.Root + relativePath, extension, Directories.Root + PathsProvider.BinDirectory).Load(includeSubDirectories);
            Workflow.RegisterInstance(repo);
            sw.Stop();
            Logger.Main.LogMessage($"{repo.ListObjects.Count} {typeof(T).Name} loaded for {sw.Elapsed}");
            var factory = new FactoryWithDialogs<T>(new ObjectCopierProto(), GlobalConfig.AllowCreateBaseEntities);
            Workflow.RegisterInstance<Factory<T>>(factory);
            Workflow.RegisterInstance<FactoryWithDialogs<T>>(factory);
            Telemetric.Main.TrackMetric($"{typeof(T).Name}s total", repo.ListObjects.Count);
            Telemetric.Main.TrackMetric($"Custom {typeof(T).Name}s count", repo.ListObjects.Count(x => !x.IsBase && x.PackId == null));
        }

        /// <summary>
        /// Registers only a plain Factory with a null copier, unlike the dialog-capable loaders.
        /// </summary>
        private void LoadEntities<T>(string relativePath, string extension, string section)
            where T : MultiEntity, new()
        {
            var sw = Stopwatch.StartNew();
            var repo = new Repository<T>(new SaveLoadObjectProto(), Directories.Root + relativePath, extension, Directories.Root + PathsProvider.BinDirectory).Load();
            Workflow.RegisterInstance(repo);
            Workflow.RegisterInstance(new Factory<T>(null, GlobalConfig.AllowCreateBaseEntities));
            Logger.Main.LogMessage($"{repo.ListObjects.Count} of {typeof(T).Name} loaded for {sw.Elapsed}");
            Telemetric.Main.TrackMetric($"{typeof(T).Name}s total", repo.ListObjects.Count);
        }

        /// <summary>
        /// Remove entities that was purchased (e.g. postflop diagram pack) and developer made his entities hughly locked
        /// </summary>
        /// <typeparam name="T">Type of the multi entity</typeparam>
        public static void RemoveHighlyLockedMultiEntities<T>()
            where T : MultiEntity
        {
            // An entity is removed only when it is locked, flagged for removal and its pack is not
            // purchased. Each entity that RemoveObjects returns is logged.
            foreach (var entity in Workflow.Get<Repository<T>>().RemoveObjects(x => x.IsLocked && x.ShouldBeRemovedIfNotPurchased && !LicenseProvider.IsPackPurchased(x.PackId)))
            {
                LogSessions.Main.LogMessage($"{typeof(T).Name} {entity.Name} removed because {entity.PackId} not purchased and author locked it to the highest level");
            }
        }
    }
}
