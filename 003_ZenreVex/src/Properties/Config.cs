namespace ZenreVex.Properties
{
    /// <summary>
    /// Settings texts shown to the user.
    /// </summary>
    public static class Config
    {
        public static string ExpressionResultShouldBeBool => "The expression should give true or false";
        public static string ExpressionResultShouldBeNumeric => "The expression should give a number";
    }
}
