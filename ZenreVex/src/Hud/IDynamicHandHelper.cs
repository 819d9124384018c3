using ZenreVex.ParseAndProcess;

namespace ZenreVex.Hud
{
    /// <summary>
    /// Turns a message that carries a whole hand history into the hand; null when the message
    /// gives no hand.
    /// </summary>
    public interface IDynamicHandHelper
    {
        Hand OnReceived(string msg);
    }
}
