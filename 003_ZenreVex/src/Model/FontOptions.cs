// SKELETON
namespace ZenreVex.Model
{
    public class FontOptions { }
}
