using Common;

namespace ZenreVex.Common
{
    /// <summary>
    /// A colour picker's state: the chosen colour as a string such as "#FF0000".
    /// </summary>
    public class ColorPickerViewModel : ObservableObject
    {
        private string _selectedColor;

        public ColorPickerViewModel()
        {
        }

        public ColorPickerViewModel(string selectedColor)
        {
            _selectedColor = selectedColor;
        }

        public string SelectedColor
        {
            get { return _selectedColor; }
            set
            {
                _selectedColor = value;
                RaisePropertyChanged();
            }
        }
    }
}
