// SKELETON
namespace ZenreVex.Import
{
    public class DatabaseFilterImport { }
}
