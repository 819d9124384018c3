// SKELETON
namespace ZenreVex.Database
{
    public class DatabaseModule { }
}
