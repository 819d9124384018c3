// SKELETON: replace with the types the files importing this namespace use, or mend the using line
namespace ZenreVex.Infrastructures
{
    public static class InfrastructuresPlaceholder { }
}
