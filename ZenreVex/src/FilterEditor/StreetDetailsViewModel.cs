using System;
using Common;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    /// <summary>
    /// View model of a street's details (initial players count and pot ranges).
    /// </summary>
    public class StreetDetailsViewModel : ViewModelBase<StreetDetails>
    {
        public event Action IsDefaultChanged = delegate { };

        public StreetDetailsViewModel(StreetDetails model) : base(model)
        {
        }

        /// <summary>
        /// True when no range is set.
        /// </summary>
        public bool IsDefault => Model.InitialPlayersCountRange == null && Model.InitialPotRange == null;
    }
}
