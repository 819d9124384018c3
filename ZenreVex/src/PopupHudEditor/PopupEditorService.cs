using System;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Opens a HUD or popup profile in the editor window, on a copy of its popup; saving stores the
    /// popup in the profile and the profile in its repository.
    /// </summary>
    public class PopupEditorService<T> : IMultiEntityEditorService<T> where T : MultiEntity
    {
        private readonly Func<T, Popup> getPopup;
        private readonly Action<T, Popup> setPopup;

        public PopupEditorService(Func<T, Popup> getPopup, Action<T, Popup> setPopup)
        {
            this.getPopup = getPopup;
            this.setPopup = setPopup;
        }

        /// <summary>
        /// With no profile to open, a new one is made (and stored) to start from.
        /// </summary>
        public void ShowEditor(T entity)
        {
            CreateWindow(entity ?? Workflow.GetOrThrow<Factory<T>>().CreateObject()).Show();
        }

        /// <summary>
        /// The stored profile once the window is closed: null if it was never saved.
        /// </summary>
        public T ShowEditorDialog(T entity)
        {
            CreateWindow(entity).ShowDialog();
            return Workflow.GetOrThrow<Repository<T>>().GetById(entity.Id);
        }

        private PopupEditorWindow CreateWindow(T entity)
        {
            var viewModel = new EditorViewModel(getPopup(entity).CloneByProto(), popup =>
            {
                setPopup(entity, popup);
                entity.SaveEntity();
            });
            return new PopupEditorWindow { DataContext = viewModel };
        }
    }
}
