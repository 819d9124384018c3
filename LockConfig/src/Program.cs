namespace LockConfig {
	/// <summary>
	/// Application class.
	/// </summary>
	public partial class App : System.Windows.Application {
	}
}
