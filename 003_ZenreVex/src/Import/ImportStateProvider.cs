// SKELETON
namespace ZenreVex.Import
{
    public class ImportStateProvider { }
}
