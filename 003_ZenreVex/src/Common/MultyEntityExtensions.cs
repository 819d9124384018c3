// SKELETON
namespace ZenreVex.Common
{
    public static class MultyEntityExtensions
    {
        public static ZenreVex.Model.Filter GetFilter(this int id) { throw new System.NotImplementedException(); }
        public static T GetEntityOrThrow<T>(this int id) where T : MultiEntity { throw new System.NotImplementedException(); }
        public static void SaveEntity<T>(this T entity) where T : MultiEntity { throw new System.NotImplementedException(); }
    }
}
