namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// The editor window of an expression stat or a badge; its DataContext is an EntityEditorViewModel.
    /// </summary>
    public partial class EntityEditorWindow
    {
        public EntityEditorWindow()
        {
            InitializeComponent();
        }
    }
}
