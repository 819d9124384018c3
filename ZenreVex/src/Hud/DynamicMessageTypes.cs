namespace ZenreVex.Hud
{
    /// <summary>
    /// The kinds of message a side software sends about a hand on a table, named by the first
    /// field of the message.
    /// </summary>
    public enum DynamicMessageTypes
    {
        StartHand,
        Action,
        Deal
    }
}
