using System.Windows;

namespace ZenreVex.Common
{
	/// <summary>
	/// Drag data that is told which element it is dragged over.
	/// </summary>
	public interface IDependsOnDropTarget
	{
		void OnDragOver(FrameworkElement dropTarget);
	}
}
