using Common.ObjectCopier;
using ZenreVex.Model;

namespace HudBase
{
    /// <summary>
    /// Adds nothing to FactoryWithDialogs. It only fixes the entity type to HudProfile.
    /// </summary>
    public class HudProfileFactory : FactoryWithDialogs<HudProfile>
    {
        public HudProfileFactory(ObjectCopierProto objectCopier, bool allowCreateBaseEntities)
            : base(objectCopier, allowCreateBaseEntities)
        {
        }
    }
}
