// SKELETON
namespace ZenreVex.Import
{
    public class HandsOnTableProvider { }
}
