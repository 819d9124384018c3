// SKELETON
namespace ZenreVex.ParseAndProcess
{
    public class HandHsMask { }
}
