namespace ZenreVex.Common
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// Control with a collapsed view that can be expanded into a popup
    /// </summary>
    public class PopupableDialog : Control
    {
        /// <summary>
        /// Determines if this dialog should be in expanded state
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
                                     DependencyProperty.Register(@"IsExpanded", typeof(bool), typeof(PopupableDialog), new PropertyMetadata(false));

        /// <summary>
        /// Content of this control in collapsed mode
        /// </summary>
        public static readonly DependencyProperty ContractContentProperty =
                         DependencyProperty.Register(@"ContractContent", typeof(object), typeof(PopupableDialog), new PropertyMetadata(null));

        /// <summary>
        /// Content of this control in expanded mode
        /// </summary>
        public static readonly DependencyProperty ExpandedContentProperty =
                        DependencyProperty.Register(@"ExpandedContent", typeof(object), typeof(PopupableDialog), new PropertyMetadata(null));

        /// <summary>
        /// Vertical offset of popup
        /// </summary>
        public static readonly DependencyProperty VerticalOffsetProperty =
                                     DependencyProperty.Register("VerticalOffset", typeof(double), typeof(PopupableDialog), new PropertyMetadata(4.0));

        /// <summary>
        /// Highlightness of popup dialog
        /// </summary>
        public static readonly DependencyProperty IsHighLightedProperty =
                                     DependencyProperty.Register(@"IsHighLighted", typeof(bool), typeof(PopupableDialog), new PropertyMetadata(false));

        /// <summary>
        /// Initializes a new instance of the <see cref="PopupableDialog" /> class.
        /// </summary>
        public PopupableDialog()
        {
        }

        /// <summary>
        /// Gets on popup control which will be expanded
        /// </summary>
        private Popup Popup { get { return GetTemplateChild(@"PART_Popup") as Popup; } }

        /// <summary>
        /// Gets toggle button of popup
        /// </summary>
        private ToggleButton ToggleButton { get { return GetTemplateChild("PART_ToggleButton") as ToggleButton; } }

        /// <summary>
        /// Gets or sets determines if this dialog should be in expanded state
        /// </summary>
        public bool IsExpanded
        {
            // Defaults to false, so the dialog starts collapsed.
            get { return (bool)this.GetValue(IsExpandedProperty); }
            set { this.SetValue(IsExpandedProperty, value); }
        }

        /// <summary>
        /// Gets or sets content of this control in collapsed mode
        /// </summary>
        public object ContractContent
        {
            get { return this.GetValue(ContractContentProperty); }
            set { this.SetValue(ContractContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets content of this control in expanded mode
        /// </summary>
        public object ExpandedContent
        {
            get { return GetValue(ExpandedContentProperty); }
            set { SetValue(ExpandedContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets vertical offset of popup
        /// </summary>
        public double VerticalOffset
        {
            // Defaults to 4.0; this class never reads it, so any effect comes from the control
            // template.
            get { return (double)GetValue(VerticalOffsetProperty); }
            set { SetValue(VerticalOffsetProperty, value); }
        }

        /// <summary>
        /// Gets or sets highlightness of popup dialog
        /// </summary>
        public bool IsHighLighted
        {
            // Defaults to false; like VerticalOffset, it is only stored here.
            get { return (bool)GetValue(IsHighLightedProperty); }
            set { SetValue(IsHighLightedProperty, value); }
        }

        /// <summary>
        /// The template must supply a Popup named PART_Popup and a ToggleButton named
        /// PART_ToggleButton; if either is missing, the as-cast yields null and subscribing throws.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Whenever the popup closes, IsExpanded is set back to false, so the state follows the
            // popup and not only the toggle.
            Popup.Closed += (a, b) => IsExpanded = false;
            // Each access looks the part up again through GetTemplateChild; checked means
            // expanded, unchecked means collapsed.
            ToggleButton.Checked += (a, b) => IsExpanded = true;
            ToggleButton.Unchecked += (a, b) => IsExpanded = false;
        }
    }
}
