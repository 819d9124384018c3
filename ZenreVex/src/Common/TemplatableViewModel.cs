using System;
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.Common
{
    /// <summary>
    /// Options of type TModel as a cell uses them: the view model of their value, and the id of
    /// the template they were taken from (0 for the cell's own value).
    /// </summary>
    public class TemplatableViewModel<TModel, TViewModel> : ViewModelBase<Templatable<TModel>>
        where TViewModel : ViewModelBase<TModel>
    {
        private readonly Func<TModel, TViewModel> _createViewModel;
        private readonly UndoRedoManager _undoRedoManager;
        private TViewModel _value;

        public TemplatableViewModel(Templatable<TModel> model, Func<TModel, TViewModel> createViewModel, UndoRedoManager undoRedoManager)
            : base(model, false)
        {
            _createViewModel = createViewModel;
            _undoRedoManager = undoRedoManager;
            SetModel(model);
        }

        public event Action<TViewModel> ValueChanged;

        public int TemplateId { get; private set; }

        public TViewModel Value
        {
            get => _value;
            private set
            {
                _value = value;
                RaisePropertyChanged(nameof(Value));
                ValueChanged?.Invoke(value);
            }
        }

        public override void SetModel(Templatable<TModel> model)
        {
            Model = model;
            TemplateId = model.TemplateId;
            Value = _createViewModel(model.Value);
        }

        public override Templatable<TModel> GetModel(Templatable<TModel> model)
        {
            model.TemplateId = TemplateId;
            model.Value = Value.GetModel();
            return model;
        }

        /// <summary>
        /// Null when no template is used and the value is the default one, so the cell stores
        /// nothing.
        /// </summary>
        public Templatable<TModel> GetModelOrNull()
        {
            Templatable<TModel> model = GetModel();
            return model.TemplateId == 0 && model.Value is IHasIsDefault value && value.IsDefault() ? null : model;
        }

        /// <summary>
        /// Takes the custom value, or the template's when there is none, as one undoable step.
        /// </summary>
        public void SetValuesUndoable(TModel customValue, Template<TModel> template)
        {
            Templatable<TModel> previous = GetModel().CloneByProto();
            _undoRedoManager?.Push<TemplatableViewModel<TModel, TViewModel>>(x => x.SetModel(previous), this);

            SetModel(customValue != null
                ? new Templatable<TModel>(customValue.CloneByProto())
                : new Templatable<TModel>(template.Value.CloneByProto()) { TemplateId = template.Id });
        }
    }
}
