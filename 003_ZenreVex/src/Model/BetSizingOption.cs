// SKELETON
namespace ZenreVex.Model
{
    public class BetSizingOption { }
}
