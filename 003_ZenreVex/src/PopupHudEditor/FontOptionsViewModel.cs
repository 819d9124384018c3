using Common;
using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// The font of a cell's content, as the cell views bind it (FontOptions.Value).
    /// </summary>
    public class FontOptionsViewModel : ViewModelBase<FontOptions>
    {
        public FontOptionsViewModel(FontOptions model)
            : base(model)
        {
        }
    }
}
