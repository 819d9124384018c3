using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class PopupViewModel
    {
        /// <summary>
        /// The tabs' own undo history (adding, removing, pasting tabs); each page keeps its own for
        /// its items. The colour picked becomes the popup's background.
        /// </summary>
        public PopupViewModel(Popup model, object parent)
            : base(model, false, parent)
        {
            TabsUndoRedoManager = new UndoRedoManager();
            BackgroundColorPicker = new ColorPickerViewModel();
            BackgroundColorPicker.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(ColorPickerViewModel.SelectedColor))
                    SetBackgroundColor(BackgroundColorPicker.SelectedColor);
            };
            CreateCommands();
            SetModel(model);
            // Loaded pages are followed as inserted ones are (InsertStatPage), so that selecting one
            // selects it in the popup and RemoveStatPage can stop following it.
            foreach (StatPageViewModel statPage in StatPages)
            {
                statPage.Selected += StatPageOnSelected;
                statPage.Unselected += StatPageOnUnselected;
            }
        }
    }
}
