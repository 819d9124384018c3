using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Opens an expression stat or a badge in the entity editor window.
    /// </summary>
    public class EntityEditorService<T> : IMultiEntityEditorService<T> where T : MultiEntity
    {
        public void ShowEditor(T entity)
        {
            CreateWindow(entity).Show();
        }

        /// <summary>
        /// The stored entity once the window is closed: null if it was never saved.
        /// </summary>
        public T ShowEditorDialog(T entity)
        {
            CreateWindow(entity).ShowDialog();
            return Workflow.GetOrThrow<Repository<T>>().GetById(entity.Id);
        }

        private static EntityEditorWindow CreateWindow(T entity)
        {
            return new EntityEditorWindow { DataContext = new EntityEditorViewModel<T>(entity) };
        }
    }
}
