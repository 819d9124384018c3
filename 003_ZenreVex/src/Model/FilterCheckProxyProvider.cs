namespace ZenreVex.Model
{
    public class FilterCheckProxyProvider
    {
    }
}
