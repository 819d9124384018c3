// SKELETON
namespace ZenreVex.DataModel
{
    public static class DateTimeHelper { }
}
