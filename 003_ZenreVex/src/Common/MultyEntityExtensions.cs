using Common;
using ZenreVex.Model;

namespace ZenreVex.Common
{
    public static class MultyEntityExtensions
    {
        /// <summary>
        /// The filter with the id, or null when there is none.
        /// </summary>
        public static Filter GetFilter(this int id)
        {
            return Workflow.Get<Repository<Filter>>().GetById(id);
        }

        public static bool IsValidEntityId<T>(this int id) where T : MultiEntity
        {
            return Workflow.Get<Repository<T>>().GetById(id) != null;
        }

        /// <summary>
        /// Saves the entity through its repository and returns it.
        /// </summary>
        public static T SaveEntity<T>(this T entity) where T : MultiEntity
        {
            Workflow.Get<Repository<T>>().SaveObject(entity);
            return entity;
        }
    }
}
