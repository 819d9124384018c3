using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
	/// <summary>
	/// Opens the editor of one kind of entity.
	/// </summary>
	public interface IMultiEntityEditorService<T> where T : MultiEntity
	{
		/// <summary>
		/// Opens the editor on the entity and returns at once.
		/// </summary>
		void ShowEditor(T entity);

		/// <summary>
		/// Opens the editor as a dialog; the saved entity, or null when it was closed without
		/// saving.
		/// </summary>
		T ShowEditorDialog(T entity);
	}
}
