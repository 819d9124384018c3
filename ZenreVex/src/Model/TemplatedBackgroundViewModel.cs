/*
 * View model for a named background color that copies Name and Background in from a
 * TemplatedBackground and writes them back into a supplied instance. Changing Background to a
 * different value saves at once through the base GetModel() and SaveEntity, while Name and
 * edit-mode changes only raise notifications. The private handlers feed a picked color into
 * Background, so picker choices take the same saving path, and switch edit mode on.
 */
namespace ZenreVex.Model
{
    using System.Runtime.CompilerServices;
    using System.Windows.Input;

    using global::Common;
    using ZenreVex.Common;

    public class TemplatedBackgroundViewModel : ViewModelBase<TemplatedBackground>, IHasEditableMode
    {
        private string name;

        private string background;

        private bool isInEditMode;

        private ColorPickerViewModel backgroundPicker = new ColorPickerViewModel();

        private ICommand enableEditModeCommand;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetModel(TemplatedBackground model)
        {
            // Because the Background setter saves on any change, loading a model whose Background
            // differs from the current field saves at once; on the first load the field is still
            // null, so any non-null Background is saved.
            Name = model.Name;
            Background = model.Background;
            // Seeds the picker with the loaded color.
            BackgroundPicker.SelectedColor = model.Background;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TemplatedBackground GetModel(TemplatedBackground model)
        {
            // Writes into the caller's instance and returns that same object rather than a new
            // one.
            model.Background = Background;
            model.Name = Name;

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

        public string Background
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return background; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The comparison is taken before assignment; string != compares by value, so
                // setting the same text again skips the save but still raises the notification
                // below.
                bool hasChanged = background != value;
                background = value;

                if (hasChanged)
                {
                    GetModel().SaveEntity();
                }

                RaisePropertyChanged("Background");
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

        public ColorPickerViewModel BackgroundPicker
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return backgroundPicker; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                backgroundPicker = value;
                RaisePropertyChanged("BackgroundPicker");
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
        private void OnBackgroundPickerChanged(string newBackground)
        {
            Background = newBackground;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEnableEditMode()
        {
            IsInEditMode = true;
        }
    }
}
