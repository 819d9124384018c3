// SKELETON
namespace ZenreVex.Common.UndoRedo.Zenmenia
{
    public class UndoRedoManager { }
}
