// SKELETON
namespace ZenreVex.Common
{
    public class SimpleGrid { }
}
