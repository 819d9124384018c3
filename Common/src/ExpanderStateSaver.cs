/*
 * Persists an expander's open state: each collapse or expand writes IsExpanded to the config
 * object and saves it immediately.
 */
using System.Windows;
using System.Windows.Controls;

namespace Common
{
	public class ExpanderStateSaver
	{
		private readonly IExpanderStateConfig _config;

		private void OnCollapsed(object sender, RoutedEventArgs e)
		{
			_config.IsExpanded = false;
			_config.Save();
		}

		private void OnExpanded(object sender, RoutedEventArgs e)
		{
			_config.IsExpanded = true;
			_config.Save();
		}
	}
}
