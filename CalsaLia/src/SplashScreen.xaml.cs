namespace CalsaLia
{
    /// <summary>
    /// Shown while the program starts, with the status lines of SplashScreenViewModel.
    /// </summary>
    public partial class SplashScreen
    {
        public SplashScreen()
        {
            InitializeComponent();
        }
    }
}
