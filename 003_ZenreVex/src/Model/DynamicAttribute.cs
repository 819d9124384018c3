// SKELETON
namespace ZenreVex.Model
{
    public class DynamicAttribute : System.Attribute { }
}
