// SKELETON
namespace ZenreVex.Import
{
    public class LastHandsProvider { }
}
