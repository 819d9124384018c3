namespace ZenreVex.Database
{
    public class PlayerNotesProvider
    {
    }
}
