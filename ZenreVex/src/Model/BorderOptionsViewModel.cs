using Common;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// Edits border options: the edge width, the brush and which edges are drawn.
    /// </summary>
    public class BorderOptionsViewModel : ViewModelBase<BorderOptions>
    {
        private double _edgeValue;
        private string _brush;
        private BorderTypes _borderType;

        public BorderOptionsViewModel(BorderOptions model) : base(model)
        {
        }

        /// <summary>
        /// Copies the model into the properties, and each one raises PropertyChanged.
        /// </summary>
        public override void SetModel(BorderOptions model)
        {
            EdgeValue = model.EdgeValue;
            Brush = model.Brush;
            BorderType = model.BorderType;
        }

        /// <summary>
        /// Writes the edits into the given instance and returns that same object.
        /// </summary>
        public override BorderOptions GetModel(BorderOptions model)
        {
            model.EdgeValue = EdgeValue;
            model.Brush = Brush;
            model.BorderType = BorderType;
            return model;
        }

        /// <summary>
        /// Has no equality check, so setting the same value still raises a change. The other two
        /// properties behave the same way.
        /// </summary>
        public double EdgeValue
        {
            get { return _edgeValue; }
            set
            {
                _edgeValue = value;
                RaisePropertyChanged();
            }
        }

        public string Brush
        {
            get { return _brush; }
            set
            {
                _brush = value;
                RaisePropertyChanged();
            }
        }

        public BorderTypes BorderType
        {
            get { return _borderType; }
            set
            {
                _borderType = value;
                RaisePropertyChanged();
            }
        }
    }
}
