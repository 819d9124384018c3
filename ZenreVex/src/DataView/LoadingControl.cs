using System.Threading.Tasks;
using System.Windows.Controls;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Shows its content and, the first time it is loaded, loads the content's data in the
    /// background through IRequireLoad.
    /// </summary>
    public class LoadingControl : ContentControl
    {
        private bool _isLoadStarted;

        public IRequireLoad IRequireLoad { get; set; }

        public LoadingControl()
        {
            Loaded += (sender, args) =>
            {
                if (_isLoadStarted || IRequireLoad == null) return;
                _isLoadStarted = true;
                Task.Run(IRequireLoad.Load);
            };
        }
    }
}
