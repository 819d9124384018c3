// SKELETON
namespace ZenreVex.Model
{
    public class ProfilesForGametypeProvider { }
}
