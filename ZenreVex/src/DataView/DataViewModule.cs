using Common;
using ZenreVex.Database;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Registers the services of the statistics views: the popup a player's stats open in, the
    /// players' notes, their colour markers and the regulars they mark.
    /// </summary>
    public class DataViewModule
    {
        public void Initialize()
        {
            Workflow.RegisterInstance<IStatisticsPopupService>(new StatisticsPopupWindowService());
            Workflow.RegisterInstance(new PlayerNotesProvider());
            var colorMarkersProvider = new ColorMarkersProvider();
            Workflow.RegisterInstance<IColorMarkersProvider>(colorMarkersProvider);
            Workflow.RegisterInstance<IRegHelper>(new RegHelper(colorMarkersProvider));
        }
    }
}
