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
        }
    }
}
