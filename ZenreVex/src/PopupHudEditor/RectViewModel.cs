using System.Windows;
using Common;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// A bindable rectangle: the position and size of a stat page item or a window.
    /// </summary>
    public class RectViewModel : ViewModelBase<Rect>
    {
        private double x;
        private double y;
        private double width;
        private double height;

        public RectViewModel(Rect model)
            : base(model)
        {
        }

        public double X
        {
            get { return x; }
            set { x = value; RaisePropertyChanged(); }
        }

        public double Y
        {
            get { return y; }
            set { y = value; RaisePropertyChanged(); }
        }

        public double Width
        {
            get { return width; }
            set { width = value; RaisePropertyChanged(); }
        }

        public double Height
        {
            get { return height; }
            set { height = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Each assignment raises its own property change, so bindings see four separate updates.
        /// </summary>
        public override void SetModel(Rect model)
        {
            X = model.X;
            Y = model.Y;
            Width = model.Width;
            Height = model.Height;
        }

        /// <summary>
        /// Ignores the passed rect and builds a new one from the current values. Rect throws
        /// ArgumentException if Width or Height is negative.
        /// </summary>
        public override Rect GetModel(Rect model)
        {
            return new Rect(X, Y, Width, Height);
        }
    }
}
