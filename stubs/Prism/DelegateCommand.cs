// Stand-in for Prism's command namespace (Microsoft.Practices.Prism.Commands); the code imports the
// namespace but uses none of its members.
namespace Microsoft.Practices.Prism.Commands
{
	public class DelegateCommand
	{
	}
}
