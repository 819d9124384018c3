// SKELETON
namespace ClientServerCommon
{
    public class SubscriptionInfo { }
}
