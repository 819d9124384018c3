using Common;
using ZenreVex.FilterEditor;
using ZenreVex.Model;
using ZenreVex.PopupHudEditor;

namespace ZenreVex
{
	/// <summary>
	/// Registers the editor services.
	/// </summary>
	public class EditorModule
	{
		public void Initialize()
		{
			Workflow.RegisterInstance<IMultiEntityEditorService<Filter>>(new FilterEditorService());
		}
	}
}
