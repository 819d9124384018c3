namespace ZenreVex.Common
{
    using System;
    using global::Common;

    /// <summary>
    /// Represents the ViewModel for the color selection
    /// </summary>
    public class ColorDialogViewModel : ViewModelBase<string>
    {
        /// <summary>
        /// Starts with an empty handler, so raising it never needs a null check.
        /// </summary>
        public event EventHandler<SingleValueEventArgs<string>> SelectedColorChanged = (a, b) => { };

        private string selectedColor;

        /// <summary>
        /// The model string is passed to the base constructor; SetModel copies it into
        /// SelectedColor.
        /// </summary>
        public ColorDialogViewModel(string model)
            : base(model, true, null)
        {
        }

        public override void SetModel(string model)
        {
            this.SelectedColor = model;
        }

        /// <summary>
        /// The argument is ignored; the current selection is returned.
        /// </summary>
        public override string GetModel(string model)
        {
            return this.SelectedColor;
        }

        public string SelectedColor
        {
            get
            {
                return this.selectedColor;
            }

            set
            {
                // Plain string comparison; the changed event fires only on a real change, but
                // PropertyChanged is raised on every set.
                if (this.selectedColor != value)
                {
                    this.selectedColor = value;
                    this.SelectedColorChanged(this, new SingleValueEventArgs<string>(value));
                }

                this.RaisePropertyChanged("SelectedColor");
            }
        }
    }
}
