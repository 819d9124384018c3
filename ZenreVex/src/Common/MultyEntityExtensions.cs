using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Model;

namespace ZenreVex.Common
{
    /// <summary>
    /// Entities by id, from the repositories registered in Workflow.
    /// </summary>
    public static class MultyEntityExtensions
    {
        /// <summary>
        /// The entity with the id, or null when there is none or no repository of T is loaded.
        /// </summary>
        public static T GetEntity<T>(this int id) where T : MultiEntity
        {
            return Workflow.Get<Repository<T>>()?.GetById(id);
        }

        public static T GetEntityOrThrow<T>(this int id) where T : MultiEntity
        {
            var entity = id.GetEntity<T>();
            if (entity == null)
                throw new InvalidOperationException($"{typeof(T).Name} with id {id} not found");
            return entity;
        }

        public static bool IsValidEntityId<T>(this int id) where T : MultiEntity
        {
            return id.GetEntity<T>() != null;
        }

        public static Filter GetFilter(this int id)
        {
            return id.GetEntity<Filter>();
        }

        /// <summary>
        /// The filters of the known ids, in order; unknown ids are left out.
        /// </summary>
        public static IEnumerable<Filter> GetEntities(this IEnumerable<int> filterIds)
        {
            return filterIds.Select(x => x.GetFilter()).Where(x => x != null);
        }

        /// <summary>
        /// The name of the entity's file: its id and the extension of T.
        /// </summary>
        public static string GetFileName<T>(this T entity) where T : MultiEntity
        {
            return entity.Id + PathsProvider.GetExtension<T>();
        }

        /// <summary>
        /// Writes the entity through the repository of T and returns it.
        /// </summary>
        public static T SaveEntity<T>(this T entity) where T : MultiEntity
        {
            Workflow.GetOrThrow<Repository<T>>().Save(entity);
            return entity;
        }
    }
}
