// SKELETON
namespace ZenreVex.DataModel
{
    public class PlayerDynamicDisplayData { }
}
