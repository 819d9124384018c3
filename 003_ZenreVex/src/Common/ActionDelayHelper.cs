// SKELETON
namespace Common
{
    public static class ActionDelayHelper { }
}
