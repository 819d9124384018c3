/*
 * Bundles a position and a table size into one command argument.
 */
using System.Windows;
using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public class CreateTableCommandParameter
    {
        public Point Point;
        public TableSize TableSize;
    }
}
