// SKELETON
namespace ZenreVex.Import
{
    public class HandHandlingException : System.Exception { }
}
