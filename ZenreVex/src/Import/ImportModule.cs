/*
 * Registers the import services, providers and the auto-import worker with Workflow as single
 * shared instances, one for each interface or class key. It then subscribes ConfigHeronames.I to
 * auto import.
 */
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Config;

namespace ZenreVex.Import
{
    public class ImportModule
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize()
        {
            Workflow.RegisterInstance<ILastHandsProvider>(new LastHandsProvider());
            Workflow.RegisterInstance<PreparedFiltersRepository>(new PreparedFiltersRepository());
            Workflow.RegisterInstance<IUnbuiltHandsProvider>(new UnbuiltHandsProvider());
            Workflow.RegisterInstance<ImportStateProvider>(new ImportStateProvider());
            Workflow.RegisterInstance<IHandsOnTableProvider>(new HandsOnTableProvider());
            Workflow.RegisterInstance<HandsCounterDataProvider>(new HandsCounterDataProvider());
            Workflow.RegisterInstance<AutoImportWorker>(new AutoImportWorker());
            ConfigHeronames.I.SubscribeToAutoImport();
        }
    }
}
