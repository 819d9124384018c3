// SKELETON
namespace Common.ObjectCopier
{
    public class ObjectCopierProto { }
}
