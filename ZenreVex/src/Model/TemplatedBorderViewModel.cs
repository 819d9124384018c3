/*
 * View model for a named border template whose options live in a nested BorderOptionsViewModel.
 * SetModel wraps the model's BorderOptions in a fresh view model and GetModel turns it back into a
 * model, so SetModel must run before GetModel or BorderOptions is null. Any property change on the
 * nested options saves at once through the base GetModel() and SaveEntity, while Name and
 * edit-mode changes only raise notifications.
 */
namespace ZenreVex.Model
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows.Input;
    using global::Common;
    using ZenreVex.Common;

    public class TemplatedBorderViewModel : ViewModelBase<TemplatedBorder>, IHasEditableMode
    {
        private string name;

        private BorderOptionsViewModel borderOptions;

        private bool isInEditMode;

        private ICommand enableEditModeCommand;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetModel(TemplatedBorder model)
        {
            Name = model.Name;
            // Assigning through the property, not the field, hooks the new options'
            // PropertyChanged so later edits are saved.
            BorderOptions = new BorderOptionsViewModel(model.BorderOptions);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TemplatedBorder GetModel(TemplatedBorder model)
        {
            model.Name = Name;
            model.BorderOptions = BorderOptions.GetModel();

            return model;
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return name; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                name = value;
                RaisePropertyChanged("Name");
            }
        }

        public BorderOptionsViewModel BorderOptions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return borderOptions; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                borderOptions = value;
                // Reads the property just assigned, so assigning null throws here; the handler is
                // attached to each instance that is set.
                BorderOptions.PropertyChanged += BorderOptionsOnPropertyChanged;
                RaisePropertyChanged("BorderOptions");
            }
        }

        public bool IsInEditMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isInEditMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isInEditMode = value;
                RaisePropertyChanged("IsInEditMode");
            }
        }

        public ICommand EnableEditModeCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return enableEditModeCommand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { enableEditModeCommand = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEnableEditMode()
        {
            IsInEditMode = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BorderOptionsOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Ignores which property changed: every notification from the options triggers a full
            // save.
            GetModel().SaveEntity();
        }
    }
}
