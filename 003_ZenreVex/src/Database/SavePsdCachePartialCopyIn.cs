// SKELETON
namespace ZenreVex.Database
{
    public class SavePsdCachePartialCopyIn { }
}
