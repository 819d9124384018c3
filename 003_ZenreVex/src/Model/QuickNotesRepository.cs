// SKELETON
namespace ZenreVex.Model
{
    public class QuickNotesRepository { }
}
