using System.Windows;

namespace MaterialDalronexDesign
{
    /// <summary>
    /// The application's window: its content sits ShadowMarginShift inside the window's edges,
    /// which code that lines windows up with others takes into account.
    /// </summary>
    public class MaterialWindow : Window
    {
        public const double ShadowMarginShift = 10;

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            if (newContent is FrameworkElement content)
                content.Margin = new Thickness(ShadowMarginShift);
        }
    }
}
