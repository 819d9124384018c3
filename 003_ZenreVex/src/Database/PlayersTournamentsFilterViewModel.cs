// SKELETON
namespace ZenreVex.Database
{
    public class PlayersTournamentsFilterViewModel { }
}
