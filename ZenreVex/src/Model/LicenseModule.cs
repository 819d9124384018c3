using ClientServerCommon;
using Common;
using ZenreVex.Import;

namespace ZenreVex.Model
{
    /// <summary>
    /// Registers the one connection to the licence server, which the loader connects and the
    /// licence checks read through.
    /// </summary>
    public class LicenseModule
    {
        public void Initialize()
        {
            var sender = new EncryptedMessageSender();
            Workflow.RegisterInstance(sender);
            Workflow.RegisterInstance<IEncryptedMessageSender>(sender);
        }
    }
}
