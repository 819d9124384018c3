// SKELETON
namespace ZenreVex.Import
{
    public class PlayerCheckData { }
}
