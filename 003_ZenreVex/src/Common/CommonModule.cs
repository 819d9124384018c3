using Common;

namespace ZenreVex.Common
{
    /// <summary>
    /// Registers the common dialog services.
    /// </summary>
    public class CommonModule
    {
        public void Initialize()
        {
            Workflow.RegisterInstance<IMessageDialogService>(new MessageDialogService());
        }
    }
}
