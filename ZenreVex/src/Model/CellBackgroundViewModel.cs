using Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// Edits a cell's background colour.
    /// </summary>
    public class CellBackgroundViewModel : ViewModelBase<CellBackground>
    {
        private string _background;

        public CellBackgroundViewModel(CellBackground model) : base(model)
        {
        }

        /// <summary>
        /// Raises PropertyChanged through the property setter.
        /// </summary>
        public override void SetModel(CellBackground model)
        {
            Background = model.Background;
        }

        /// <summary>
        /// Writes into the given instance and returns that same object.
        /// </summary>
        public override CellBackground GetModel(CellBackground model)
        {
            model.Background = Background;
            return model;
        }

        /// <summary>
        /// Raises a change on every set, even when the value is unchanged.
        /// </summary>
        public string Background
        {
            get { return _background; }
            set
            {
                _background = value;
                RaisePropertyChanged();
            }
        }
    }
}
