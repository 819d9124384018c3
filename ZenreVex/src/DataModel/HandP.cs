/*
 * Declares an empty class; it holds no data and has no behavior.
 */
namespace ZenreVex.DataModel
{
    public class HandP
    {
    }
}
