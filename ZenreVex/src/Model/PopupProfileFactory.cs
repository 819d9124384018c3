using Common.ObjectCopier;

namespace ZenreVex.Model
{
    public class PopupProfileFactory : FactoryWithDialogs<PopupProfile>
    {
        /// <summary>
        /// Passes both arguments unchanged to FactoryWithDialogs.
        /// </summary>
        public PopupProfileFactory(ObjectCopierProto objectCopier, bool allowCreateBaseEntities)
            : base(objectCopier, allowCreateBaseEntities)
        {
        }
    }
}
