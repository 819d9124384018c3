// SKELETON
namespace ZenreVex.Model.Builders
{
    public class HandStrengthCardBuilder { }
}
