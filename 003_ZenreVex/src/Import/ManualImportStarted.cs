// SKELETON
namespace ZenreVex.Import
{
    public class ManualImportStarted { }
}
