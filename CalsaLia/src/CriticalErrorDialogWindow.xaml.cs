namespace CalsaLia
{
    /// <summary>
    /// Shows the error that ends the program; OK or closing the window lets the shutdown go on.
    /// </summary>
    public partial class CriticalErrorDialogWindow
    {
        public CriticalErrorDialogWindow()
        {
            InitializeComponent();
        }
    }
}
