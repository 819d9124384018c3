// SKELETON
namespace ZenreVex.Hud
{
    public class DynamicMessagesSequence { }
}
