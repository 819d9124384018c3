namespace ZenreVex.DataView
{
    /// <summary>
    /// Units an amount can be shown in: a real currency, tournament chips or big blinds. Dollar is
    /// another name for USD.
    /// </summary>
    public enum AmountUnits
    {
        USD,
        EUR,
        GBP,
        Chip,
        BigBlind,
        Dollar = USD
    }
}
