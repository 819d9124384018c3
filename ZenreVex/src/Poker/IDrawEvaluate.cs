namespace ZenreVex.Poker
{
    public interface IDrawEvaluate
    {
        /// <summary>
        /// Takes no arguments, so an implementer works only from what it already holds.
        /// </summary>
        DrawEvaluationResult Evaluate();
    }
}
