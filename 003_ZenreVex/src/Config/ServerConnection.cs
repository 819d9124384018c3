// SKELETON
namespace ZenreVex.Config
{
    public class ServerConnection { }
}
