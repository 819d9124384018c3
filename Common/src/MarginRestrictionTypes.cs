namespace Common
{
    public enum MarginRestrictionTypes
    {
        None,
        /// <summary>The left and top margins are kept from going below zero.</summary>
        LeftTop
    }
}
