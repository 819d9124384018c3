// SKELETON
namespace ZenreVex.DataView
{
    public class HandListView { }
}
