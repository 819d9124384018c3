// SKELETON
namespace ZenreVex.Import
{
    public class HandsCounterDataProvider { }
}
