using Common.ObjectCopier;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// The factory the editors use.
    /// </summary>
    public class FactoryWithDialogs<T> : Factory<T> where T : MultiEntity
    {
        /// <summary>
        /// Adds nothing to Factory and passes both arguments through.
        /// </summary>
        public FactoryWithDialogs(ObjectCopierProto objectCopier, bool allowCreateBaseEntities)
            : base(objectCopier, allowCreateBaseEntities)
        {
        }
    }
}
