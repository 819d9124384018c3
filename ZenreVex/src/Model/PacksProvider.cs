using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClientServerCommon;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// Packs: sets of filters, expression stats, HUD and popup profiles that LockConfig locks
    /// under a pack id.
    /// </summary>
    public static class PacksProvider
    {
        /// <summary>
        /// The AES key and IV that LockConfig encrypts pack files with.
        /// </summary>
        public static readonly byte[] Key =
        {
            242, 216, 22, 103, 25, 40, 241, 167, 72, 31, 40, 143, 155, 56, 81, 53,
            23, 55, 116, 8, 46, 209, 155, 86, 225, 71, 123, 202, 249, 214, 34, 229
        };

        public static readonly byte[] IV = { 202, 101, 183, 151, 242, 134, 177, 223, 229, 125, 251, 186, 218, 98, 160, 204 };

        /// <summary>
        /// The ids of the packs that loaded entities come from.
        /// </summary>
        public static List<string> UsedPacksIds =>
            GetEntities<Filter>()
                .Concat(GetEntities<ExpressionStat>())
                .Concat(GetEntities<HudProfile>())
                .Concat(GetEntities<PopupProfile>())
                .Where(x => x.IsLocked)
                .Select(x => x.PackId)
                .Distinct()
                .ToList();

        /// <summary>
        /// Takes out the entities that their author locked to the highest level and whose pack the
        /// licence does not grant.
        /// </summary>
        public static void CheckUserPacksIds()
        {
            ModelModule.RemoveHighlyLockedMultiEntities<Filter>();
            ModelModule.RemoveHighlyLockedMultiEntities<ExpressionStat>();
            ModelModule.RemoveHighlyLockedMultiEntities<HudProfile>();
            ModelModule.RemoveHighlyLockedMultiEntities<PopupProfile>();
        }

        /// <summary>
        /// The entity of a pack file that LockConfig encrypted, or default when the file can't be
        /// read.
        /// </summary>
        public static T TryLoadLocked<T>(string path)
        {
            try
            {
                return ProtoHelper.Deserialize<T>(SymmetricCryptHelper.Decrypt(File.ReadAllBytes(path), Key, IV));
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        private static IEnumerable<MultiEntity> GetEntities<T>() where T : MultiEntity
        {
            return Workflow.Get<Repository<T>>()?.ListObjects ?? Enumerable.Empty<MultiEntity>();
        }
    }
}
