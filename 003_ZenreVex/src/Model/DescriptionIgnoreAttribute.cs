// SKELETON
namespace ZenreVex.Model
{
    public class DescriptionIgnoreAttribute : System.Attribute { }
}
