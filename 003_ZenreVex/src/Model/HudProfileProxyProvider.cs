namespace ZenreVex.Model
{
    public class HudProfileProxyProvider
    {
    }
}
