/*
 * View model for the last-hands dialog. It holds the hand list view to display and a showdown-only
 * flag that starts from the notes-icon config. It writes the flag back to that config each time
 * the flag changes.
 */
using Common;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public class LastHandsDialogViewModel : ObservableObject
    {
        /// <summary>
        /// Starts from the saved showdown-only choice and saves each change of it.
        /// </summary>
        public LastHandsDialogViewModel()
        {
            _showdownsOnly = Config.ConfigNotesIcon.I.ToShowOnlyWithShowdown;
            PropertyChanged += LastHandsDialogViewModel_PropertyChanged;
        }

        private bool _showdownsOnly;

        public bool ShowdownsOnly
        {
            get
            {
                return _showdownsOnly;
            }
            set
            {
                // Only a real change raises PropertyChanged, so assigning the current value again
                // causes no config save.
                var changed = value != _showdownsOnly;
                _showdownsOnly = value;

                if (changed)
                    RaisePropertyChanged(nameof(ShowdownsOnly));
            }
        }

        private HandListView _handListView;

        public HandListView HandListView
        {
            get { return _handListView; }
            set
            {
                _handListView = value; 
                RaisePropertyChanged(nameof(HandListView));
            }
        }

        private void LastHandsDialogViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reacting to its own PropertyChanged ties saving to ShowdownsOnly alone; changes to
            // HandListView are ignored here.
            if (e.PropertyName != nameof(ShowdownsOnly))
                return;

            Config.ConfigNotesIcon.I.ToShowOnlyWithShowdown = ShowdownsOnly;
            Config.ConfigNotesIcon.I.Save();
        }
    }
}
