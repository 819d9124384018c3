/*
 * Declares an empty public class in the import namespace, with no members.
 */
namespace ZenreVex.Import
{
    public class GraphDataHelper
    {
    }
}
