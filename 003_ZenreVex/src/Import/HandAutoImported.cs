// SKELETON
namespace ZenreVex.Import
{
    public class HandAutoImported { }
}
