// SKELETON
namespace ZenreVex.Import
{
    public class ManualImportStopped { }
}
