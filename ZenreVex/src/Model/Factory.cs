using Common.ObjectCopier;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// Makes new entities of T and copies of existing ones.
    /// </summary>
    public class Factory<T> where T : MultiEntity
    {
        private readonly ObjectCopierProto _objectCopier;
        private readonly bool _allowCreateBaseEntities;

        public Factory(ObjectCopierProto objectCopier, bool allowCreateBaseEntities)
        {
            _objectCopier = objectCopier;
            _allowCreateBaseEntities = allowCreateBaseEntities;
        }

        /// <summary>
        /// Stores the entity as a new one through its repository, under a new id when it has none
        /// yet. It stays a base entity only where creating base entities is allowed.
        /// </summary>
        public T CreateObject(T entity)
        {
            if (entity.Id == 0)
                entity.Id = ZenreVex.Poker.IdHelper.GenerateUniqueId();
            entity.IsBase = entity.IsBase && _allowCreateBaseEntities;
            return entity.SaveEntity();
        }

        /// <summary>
        /// A new, empty entity under a new id, stored at once.
        /// </summary>
        public T CreateObject()
        {
            return CreateObject(System.Activator.CreateInstance<T>());
        }

        public T CloneObject(T source)
        {
            return CloneObject(source.Name, source);
        }

        /// <summary>
        /// A deep copy under the name, with id 0 as it is not stored yet; CreateObject stores it
        /// under a new id. Pack id and name are copied, so a copy of a locked entity stays
        /// locked.
        /// </summary>
        public T CloneObject(string name, T source)
        {
            var clone = _objectCopier.Clone(source);
            clone.Id = 0;
            clone.Name = name;
            return clone;
        }
    }
}
