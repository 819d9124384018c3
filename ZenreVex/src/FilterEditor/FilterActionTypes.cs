namespace ZenreVex.FilterEditor
{
    /// <summary>
    /// Who acts (the player or a villain) and how, in an action of a filter's action row.
    /// </summary>
    public enum FilterActionTypes
    {
        PlayerBets,
        PlayerCalls,
        PlayerRaises,
        PlayerFolds,
        PlayerChecks,
        VillainBets,
        VillainCalls,
        VillainChecks,
        VillainFolds,
        VillainRaises
    }
}
