// SKELETON
namespace ZenreVex.Model
{
    public class HandStrengthCardCell { }
}
