// SKELETON
namespace ZenreVex.Common.UndoRedo.Sujan
{
    public static class SujanPlaceholder { }
}
