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
			// One editor service is registered per entity type, each under its own interface.
			Workflow.RegisterInstance<IMultiEntityEditorService<Filter>>(new FilterEditorService());
			// HUD and popup profiles share the popup editor. It reaches the edited popup only
			// through the getter and setter given here.
			Workflow.RegisterInstance<IMultiEntityEditorService<HudProfile>>(
				new PopupEditorService<HudProfile>(x => x.Popup, (x, popup) => x.Popup = popup));
			Workflow.RegisterInstance<IMultiEntityEditorService<PopupProfile>>(
				new PopupEditorService<PopupProfile>(x => x.Popup, (x, popup) => x.Popup = popup));
			Workflow.RegisterInstance<IMultiEntityEditorService<ExpressionStat>>(new EntityEditorService<ExpressionStat>());
			Workflow.RegisterInstance<IMultiEntityEditorService<Badge>>(new EntityEditorService<Badge>());
			Workflow.RegisterInstance<IMassCloneDialogService>(new MassCloneDialogService());
		}
	}
}
