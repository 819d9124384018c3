using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Cell content whose font is its own or taken from a font template.
    /// </summary>
    public interface IHasTemplatableFontOptionsViewModel : IHasFontOptionsViewModel
    {
        TemplatableViewModel<FontOptions, FontOptionsViewModel> FontOptions { get; }

        /// <summary>
        /// Drops the paddings the content had in its former place; called on content cut from its
        /// cell.
        /// </summary>
        void ResetPaddings();
    }
}
