using Common;
using ZenreVex.Config;

namespace ZenreVex.Common
{
    /// <summary>
    /// Registers the common dialog services: message boxes and the folder and file choosers.
    /// </summary>
    public class CommonModule
    {
        public void Initialize()
        {
            Workflow.RegisterInstance<IMessageDialogService>(new MessageDialogService());
            Workflow.RegisterInstance<IFileDialogs>(new FileDialogs());
        }
    }
}
