/*
 * Registers the HUD services in the Workflow container so other code can resolve them by type.
 */
using System.Windows;
using ZenreVex.Hud;
using ZenreVex.Import;
using ZenreVex.Poker;
using ZenreVex.DataView;
using ZenreVex.ParseAndProcess;
using ZenreVex.Replayer;
using ZenreVex.Common;
using ZenreVex.AdvancedFilter;
using WF = Common.Workflow;

namespace ZenreVex.Hud
{
    public class HudModule
    {
        public void Initialize()
        {
            //Find tables
            var findTablesBase = new FindTableDynamic();

            WF.RegisterInstance<IFindTable>(findTablesBase);
            WF.RegisterInstance<ZoomTablesProvider>(new ZoomTablesProvider());
            // HudManager gets the same finder instance that is registered as IFindTable, so both
            // share one table finder.
            WF.RegisterInstance<HudManager>(new HudManager(findTablesBase));
            // ActionHitsRanges is exposed only through its interface, which ReplayerHudController
            // resolves from Workflow.
            WF.RegisterInstance<IActionHitsStatRanges>(new ActionHitsRanges());
        }
    }
}
