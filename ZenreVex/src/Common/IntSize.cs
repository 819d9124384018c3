/*
 * Mutable width and height pair, a reference type with public fields.
 */
namespace ZenreVex.Common
{
    public class IntSize
    {
        public int Width;
        public int Height;
    }
}
