// SKELETON
namespace ZenreVex.Import
{
    public class AutoImportWorker { }
}
