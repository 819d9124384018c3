/*
 * One check that reports whether parsing should run now.
 */
namespace ZenreVex.ParseAndProcess
{
    public interface IParseTrigger
    {
        bool Check();
    }
}
