// SKELETON
namespace ZenreVex.Import
{
    public class TrialInfo { }
}
