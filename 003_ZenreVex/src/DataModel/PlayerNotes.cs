// SKELETON
namespace ZenreVex.DataModel
{
    public class PlayerNotes { }
}
