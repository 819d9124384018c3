namespace ZenreVex.Common
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using global::Common;

    /// <summary>
    /// Keeps a 3×3 grid of flags in step with a selected vertical and horizontal alignment; at most
    /// one flag is true after UpdateFlags, and all false maps to Stretch on both axes.
    /// </summary>
    public class AlignmentDialogViewModel : ObservableObject
    {
        /// <summary>
        /// These events start with an empty handler, so they can be raised with no subscriber.
        /// </summary>
        public event EventHandler AlignmentChanged = delegate { };
        public event EventHandler PreviewAlignmentChanged = delegate { };

        public AlignmentDialogViewModel()
        {
            PropertyChanged += ModelOnPropertyChanged;
        }

        /// <summary>
        /// Starts on the given alignment without raising the events.
        /// </summary>
        public AlignmentDialogViewModel(VerticalAlignment vertical, HorizontalAlignment horizontal)
        {
            selectedVerticalAlignment = vertical;
            selectedHorizontalAlignment = horizontal;
            UpdateFlags(vertical, horizontal);
            PropertyChanged += ModelOnPropertyChanged;
        }

        /// <summary>
        /// Represents the currently selected vertical alignment
        /// </summary>
        private VerticalAlignment selectedVerticalAlignment;

        /// <summary>
        /// Represents the currently selected horizontal alignment
        /// </summary>
        private HorizontalAlignment selectedHorizontalAlignment;

        /// <summary>
        /// Represents if the top left (VerticalAlignment.Top, HorizontalAlignment.Left) is active
        /// </summary>
        private bool isTopLeft;

        /// <summary>
        /// Represents if the top center (VerticalAlignment.Top, HorizontalAlignment.Center) is active
        /// </summary>
        private bool isTopCenter;

        /// <summary>
        /// Represents if the top right (VerticalAlignment.Top, HorizontalAlignment.Right) is active
        /// </summary>
        private bool isTopRight;

        /// <summary>
        /// Represents if the center left (VerticalAlignment.Center, HorizontalAlignment.Left) is active
        /// </summary>
        private bool isCenterLeft;

        /// <summary>
        /// Represents if the center center (VerticalAlignment.Center, HorizontalAlignment.Center) is active
        /// </summary>
        private bool isCenterCenter;

        /// <summary>
        /// Represents if the center right (VerticalAlignment.Center, HorizontalAlignment.Right) is active
        /// </summary>
        private bool isCenterRight;

        /// <summary>
        /// Represents if the bottom left (VerticalAlignment.Bottom, HorizontalAlignment.Left) is active
        /// </summary>
        private bool isBottomLeft;

        /// <summary>
        /// Represents if the bottom center (VerticalAlignment.Bottom, HorizontalAlignment.Center) is active
        /// </summary>
        private bool isBottomCenter;

        /// <summary>
        /// Represents if the bottom right (VerticalAlignment.Bottom, HorizontalAlignment.Right) is active
        /// </summary>
        private bool isBottomRight;

        /// <summary>
        /// Sets the flags first, then assigns both selections from them; each setter raises both
        /// events and calls UpdateFlags again.
        /// </summary>
        public void SetAlignment(VerticalAlignment vertical, HorizontalAlignment horizontal)
        {
            this.UpdateFlags(vertical, horizontal);

            this.SelectedVerticalAlignment = this.GetVerticalAlignment();
            this.SelectedHorizontalAlignment = this.GetHorizontalAlignment();
        }

        /// <summary>
        /// Only property names containing "Is" are handled, so the Selected* notifications pass
        /// through without re-entry here.
        /// </summary>
        private void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Contains("Is"))
            {
                // When every flag is false, as just after SetAll, nothing is raised.
                if (!this.IsAllChanges())
                {
                    return;
                }

                // Sender is null here, unlike the setters, which pass this.
                this.PreviewAlignmentChanged(null, EventArgs.Empty);

                // Both axes are read before either setter rebuilds the flags. The comparisons avoid
                // an extra setter call and its events when an axis already matches the flags.
                var vertical = this.GetVerticalAlignment();
                var horizontal = this.GetHorizontalAlignment();

                if (this.SelectedVerticalAlignment != vertical)
                {
                    this.SelectedVerticalAlignment = vertical;
                }

                if (this.SelectedHorizontalAlignment != horizontal)
                {
                    this.SelectedHorizontalAlignment = horizontal;
                }

                this.AlignmentChanged(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only the nine Top/Center/Bottom by Left/Center/Right pairs set a flag; any Stretch value
        /// leaves all flags false, so a later Get returns Stretch.
        /// </summary>
        public void UpdateFlags(VerticalAlignment vertical, HorizontalAlignment horizontal)
        {
            // Clears the fields directly, so no change notification is raised for the flags that
            // go false; only the one set true below notifies.
            this.SetAll(false);

            if (vertical == VerticalAlignment.Top && horizontal == HorizontalAlignment.Left)
            {
                this.IsTopLeft = true;
            }
            else if (vertical == VerticalAlignment.Top && horizontal == HorizontalAlignment.Center)
            {
                this.IsTopCenter = true;
            }
            else if (vertical == VerticalAlignment.Top && horizontal == HorizontalAlignment.Right)
            {
                this.IsTopRight = true;
            }
            else if (vertical == VerticalAlignment.Center && horizontal == HorizontalAlignment.Left)
            {
                this.IsCenterLeft = true;
            }
            else if (vertical == VerticalAlignment.Center && horizontal == HorizontalAlignment.Center)
            {
                this.IsCenterCenter = true;
            }
            else if (vertical == VerticalAlignment.Center && horizontal == HorizontalAlignment.Right)
            {
                this.IsCenterRight = true;
            }
            else if (vertical == VerticalAlignment.Bottom && horizontal == HorizontalAlignment.Left)
            {
                this.IsBottomLeft = true;
            }
            else if (vertical == VerticalAlignment.Bottom && horizontal == HorizontalAlignment.Center)
            {
                this.IsBottomCenter = true;
            }
            else if (vertical == VerticalAlignment.Bottom && horizontal == HorizontalAlignment.Right)
            {
                this.IsBottomRight = true;
            }
        }

        /// <summary>
        /// Left is checked before Center and Right, so if several flags were true the leftmost
        /// column wins.
        /// </summary>
        public HorizontalAlignment GetHorizontalAlignment()
        {
            if (this.IsTopLeft || this.IsCenterLeft || this.IsBottomLeft)
            {
                return HorizontalAlignment.Left;
            }

            if (this.IsTopCenter || this.IsCenterCenter || this.IsBottomCenter)
            {
                return HorizontalAlignment.Center;
            }

            if (this.IsTopRight || this.IsCenterRight || this.IsBottomRight)
            {
                return HorizontalAlignment.Right;
            }

            return HorizontalAlignment.Stretch;
        }

        /// <summary>
        /// Top is checked before Center and Bottom; with no flag set the result is Stretch.
        /// </summary>
        public VerticalAlignment GetVerticalAlignment()
        {
            if (this.IsTopLeft || this.IsTopCenter || this.IsTopRight)
            {
                return VerticalAlignment.Top;
            }

            if (this.IsCenterLeft || this.IsCenterCenter || this.IsCenterRight)
            {
                return VerticalAlignment.Center;
            }

            if (this.IsBottomLeft || this.IsBottomCenter || this.IsBottomRight)
            {
                return VerticalAlignment.Bottom;
            }

            return VerticalAlignment.Stretch;
        }

        /// <summary>
        /// True when any one of the nine flags is set, despite the name.
        /// </summary>
        private bool IsAllChanges()
        {
            return this.IsTopLeft || this.IsTopCenter || this.IsTopRight || this.IsCenterLeft || this.IsCenterCenter || this.IsCenterRight || this.IsBottomLeft || this.IsBottomCenter || this.IsBottomRight;
        }

        #region Properties

        public VerticalAlignment SelectedVerticalAlignment
        {
            get
            {
                return this.selectedVerticalAlignment;
            }

            set
            {
                // Order: preview event, store, rebuild flags, changed event, then notify; handlers
                // of AlignmentChanged see the new flags.
                this.PreviewAlignmentChanged(this, EventArgs.Empty);

                this.selectedVerticalAlignment = value;

                // Uses the stored horizontal value, so setting vertical to Stretch clears every
                // flag while horizontal keeps its value.
                this.UpdateFlags(value, this.SelectedHorizontalAlignment);

                this.AlignmentChanged(this, EventArgs.Empty);

                this.RaisePropertyChanged("SelectedVerticalAlignment");
            }
        }

        public HorizontalAlignment SelectedHorizontalAlignment
        {
            get
            {
                return this.selectedHorizontalAlignment;
            }

            set
            {
                this.PreviewAlignmentChanged(this, EventArgs.Empty);

                this.selectedHorizontalAlignment = value;

                // Setting horizontal to Stretch likewise clears every flag but leaves the stored
                // vertical value.
                this.UpdateFlags(this.SelectedVerticalAlignment, value);

                this.AlignmentChanged(this, EventArgs.Empty);

                this.RaisePropertyChanged("SelectedHorizontalAlignment");
            }
        }

        public bool IsTopLeft
        {
            get
            {
                return this.isTopLeft;
            }

            set
            {
                this.isTopLeft = value;
                this.RaisePropertyChanged("IsTopLeft");
            }
        }

        public bool IsTopCenter
        {
            get
            {
                return this.isTopCenter;
            }

            set
            {
                this.isTopCenter = value;
                this.RaisePropertyChanged("IsTopCenter");
            }
        }

        public bool IsTopRight
        {
            get
            {
                return this.isTopRight;
            }

            set
            {
                this.isTopRight = value;
                this.RaisePropertyChanged("IsTopRight");
            }
        }

        public bool IsCenterLeft
        {
            get
            {
                return this.isCenterLeft;
            }

            set
            {
                this.isCenterLeft = value;
                this.RaisePropertyChanged("IsCenterLeft");
            }
        }

        public bool IsCenterCenter
        {
            get
            {
                return this.isCenterCenter;
            }

            set
            {
                this.isCenterCenter = value;
                this.RaisePropertyChanged("IsCenterCenter");
            }
        }

        public bool IsCenterRight
        {
            get
            {
                return this.isCenterRight;
            }

            set
            {
                this.isCenterRight = value;
                this.RaisePropertyChanged("IsCenterRight");
            }
        }

        public bool IsBottomLeft
        {
            get
            {
                return this.isBottomLeft;
            }

            set
            {
                this.isBottomLeft = value;
                this.RaisePropertyChanged("IsBottomLeft");
            }
        }

        public bool IsBottomCenter
        {
            get
            {
                return this.isBottomCenter;
            }

            set
            {
                this.isBottomCenter = value;
                this.RaisePropertyChanged("IsBottomCenter");
            }
        }

        public bool IsBottomRight
        {
            get
            {
                return this.isBottomRight;
            }

            set
            {
                this.isBottomRight = value;
                this.RaisePropertyChanged("IsBottomRight");
            }
        }

        /// <summary>
        /// Writes fields rather than properties so no per-flag notifications fire.
        /// </summary>
        private void SetAll(bool value)
        {
            this.isTopLeft = value;
            this.isTopCenter = value;
            this.isTopRight = value;
            this.isCenterLeft = value;
            this.isCenterCenter = value;
            this.isCenterRight = value;
            this.isBottomLeft = value;
            this.isBottomCenter = value;
            this.isBottomRight = value;
        }
        #endregion
    }
}
