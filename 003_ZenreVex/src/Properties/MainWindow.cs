// SKELETON
namespace ZenreVex.Properties
{
    public static class MainWindow { }
}
