using System.Linq;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    public class HudProfileProxyProvider
    {
        /// <summary>
        /// The proxy of the HUD profile with the id as it is now; null when there is no such
        /// profile.
        /// </summary>
        public HudProfileProxy GetProxy(int hudProfileId)
        {
            var hudProfile = hudProfileId.GetEntity<HudProfile>();
            if (hudProfile == null)
                return null;

            var filterCheckProxyProvider = Workflow.Get<FilterCheckProxyProvider>();
            return new HudProfileProxy
            {
                DisplayFiltersProxies = hudProfile.Popup.GetAllCells()
                    .Where(x => x.DisplayOptions != null)
                    .SelectMany(x => x.DisplayOptions.GetDisplayFiltersIds())
                    .Distinct()
                    .Select(filterCheckProxyProvider.GetProxyReference)
                    .ToList()
            };
        }
    }
}
