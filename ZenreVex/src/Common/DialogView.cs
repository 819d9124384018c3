namespace ZenreVex.Common
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Represents a base class for creating a dialog
    /// </summary>
    public class DialogView : ContentControl
    {
        /// <summary>
        /// Represents the content of the dialog view
        /// </summary>
        public static readonly DependencyProperty DialogContentProperty =
DependencyProperty.Register("DialogContent", typeof(FrameworkElement), typeof(DialogView), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the content of the dialogs
        /// </summary>
        public FrameworkElement DialogContent
        {
            // Cast succeeds because the property is registered with type FrameworkElement; the
            // default is null.
            get { return (FrameworkElement)GetValue(DialogContentProperty); }
            // Stored as a dependency property so it can be bound or styled.
            set { SetValue(DialogContentProperty, value); }
        }
    }
}
