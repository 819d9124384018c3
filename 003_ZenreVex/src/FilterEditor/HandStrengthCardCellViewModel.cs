using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    /// <summary>
    /// One cell of a hand-strength card in the editor.
    /// </summary>
    public class HandStrengthCardCellViewModel : ViewModelBase<HandStrengthCardCell>, ISelectable
    {
        private bool isSelected;

        public HandStrengthCardCellViewModel(HandStrengthCardCell model, object parent)
            : base(model, true, parent)
        {
        }

        public bool IsEmpty => Model.IsEmpty;

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }
    }
}
