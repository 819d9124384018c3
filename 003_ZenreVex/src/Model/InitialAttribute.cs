// SKELETON
namespace ZenreVex.Model
{
    public class InitialAttribute : System.Attribute { }
}
