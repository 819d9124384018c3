// SKELETON
namespace ZenreVex.Database
{
    public class ProgressViewModel { }
}
