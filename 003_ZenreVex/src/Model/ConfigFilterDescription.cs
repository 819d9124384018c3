// SKELETON
namespace ZenreVex.Model
{
    public class ConfigFilterDescription { }
}
