// SKELETON
namespace ZenreVex.Import
{
    public interface IEncryptedMessageSender { }
}
