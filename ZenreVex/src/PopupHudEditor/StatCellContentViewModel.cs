/*
 * Keeps an editable copy of a stat cell's settings: SetModel copies the entity id, font options
 * and both alignments out of the model into fields, and GetModel writes them back. Each property
 * raises its own change notification, so bound views refresh as values are set. The shown entity
 * is not stored but looked up from EntityId each time it is read.
 */
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Cell content showing a stat entity of type T (filter, expression stat, badge) by its id, in
    /// the content's own font and alignment.
    /// </summary>
    public class StatCellContentViewModel<T> : ViewModelBase<StatCellContent>, IMultiEntityContainer<T>,
        IHasTemplatableFontOptionsViewModel, IHasAlignment where T : MultiEntity
    {
        /// <summary>
        /// Handed to the font options view model built in SetModel.
        /// </summary>
        public readonly UndoRedoManager UndoRedoManager;

        private int entityId;
        private TemplatableViewModel<FontOptions, FontOptionsViewModel> fontOptions;
        private HorizontalAlignment horizontalAlignment;
        private VerticalAlignment verticalAlignment;

        public StatCellContentViewModel(StatCellContent model, UndoRedoManager undoRedoManager, object parent)
            : base(model, false, parent)
        {
            // Must be set before SetModel runs, because SetModel passes it to CreateTemplatable;
            // in the other order the font options would get a null manager.
            UndoRedoManager = undoRedoManager;
            SetModel(model);
        }

        public int EntityId
        {
            get => entityId;
            set
            {
                entityId = value;
                RaisePropertyChanged(nameof(EntityId));
                // Content is computed from EntityId, so its bindings hear of a new id only through
                // this notification.
                RaisePropertyChanged(nameof(Content));
            }
        }

        /// <summary>
        /// The entity shown, looked up by its id; null when no entity has the id.
        /// </summary>
        public T Content => EntityId.GetEntity<T>();

        public TemplatableViewModel<FontOptions, FontOptionsViewModel> FontOptions
        {
            get => fontOptions;
            private set
            {
                fontOptions = value;
                RaisePropertyChanged(nameof(FontOptions));
            }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get => horizontalAlignment;
            set
            {
                horizontalAlignment = value;
                RaisePropertyChanged(nameof(HorizontalAlignment));
            }
        }

        public VerticalAlignment VerticalAlignment
        {
            get => verticalAlignment;
            set
            {
                verticalAlignment = value;
                RaisePropertyChanged(nameof(VerticalAlignment));
            }
        }

        public override void SetModel(StatCellContent model)
        {
            EntityId = model.EntityId;
            // Each call builds a new font options view model rather than updating the old one, and
            // the FontOptions setter's notification moves bindings onto it.
            FontOptions = FontOptionsViewModel.CreateTemplatable(model.FontOptions, UndoRedoManager);
            HorizontalAlignment = model.HorizontalAlignment;
            VerticalAlignment = model.VerticalAlignment;
        }

        public override StatCellContent GetModel(StatCellContent model)
        {
            // The passed model is filled in place and returned, so the caller's instance carries
            // the edits.
            model.EntityId = EntityId;
            model.FontOptions = FontOptions.GetModel().Value;
            model.HorizontalAlignment = HorizontalAlignment;
            model.VerticalAlignment = VerticalAlignment;
            return model;
        }

        /// <summary>
        /// The content keeps no paddings of its own; the cell's padding stays with the cell.
        /// </summary>
        public void ResetPaddings()
        {
        }

        public override string ToString()
        {
            // With EntityId 7 and no entity for it, the text is "7".
            return Content?.Name ?? EntityId.ToString();
        }
    }
}
