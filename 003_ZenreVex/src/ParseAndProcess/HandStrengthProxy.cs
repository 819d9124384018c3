// SKELETON
namespace ZenreVex.ParseAndProcess
{
    public class HandStrengthProxy { }
}
