using Common;
using ZenreVex.Config;
using ZenreVex.Database;

namespace ZenreVex.Common
{
    /// <summary>
    /// Registers the common dialog services: message boxes, the folder and file choosers and the database picker.
    /// </summary>
    public class CommonModule
    {
        public void Initialize()
        {
            Workflow.RegisterInstance<IMessageDialogService>(new MessageDialogService());
            Workflow.RegisterInstance<IFileDialogs>(new FileDialogs());
            Workflow.RegisterInstance<IDatabaseDialogService>(new DatabaseDialogService());
        }
    }
}
