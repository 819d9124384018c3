using System.Collections.Generic;
using ZenreVex.Import;

namespace ZenreVex.Model
{
    /// <summary>
    /// A HUD profile as the HUD checks it against a hand being played.
    /// </summary>
    public class HudProfileProxy
    {
        /// <summary>
        /// The filters that the display options of the profile's cells ask to be hit or not hit.
        /// </summary>
        public List<FilterCheckProxy> DisplayFiltersProxies = new List<FilterCheckProxy>();
    }
}
