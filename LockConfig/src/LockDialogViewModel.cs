/*
 * Backs the lock dialog: bound properties collect the pack identity, optional big blind and buy-in
 * limits and hiding flags, while the IDataErrorInfo indexer reports per-field validation messages.
 * LockCommand enables Lock once the three identity strings are non-null. Lock builds
 * LockConfigOptions, composes the pack id as AuthorId_PackId, runs LockConfigHelper.LockConfig and
 * reports either the counts or the exception text in a message box.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Common;
using System.ComponentModel;
using System.Windows.Controls;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex;


namespace LockConfig
{
    /// <summary>
    /// View model of the main window.
    /// </summary>
    public class LockDialogViewModel : ObservableObject, IDataErrorInfo
    {
        /// <summary>
        /// Raises PropertyChanged so bindings refresh; combined with AuthorId to form the pack id
        /// passed on.
        /// </summary>
        public string PackId { get => _packId; set { _packId = value; RaisePropertyChanged(nameof(PackId)); } }

        public string PackTitle { get => _packTitle; set { _packTitle = value; RaisePropertyChanged(nameof(PackTitle)); } }

        public string AuthorId { get => _authorId; set { _authorId = value; RaisePropertyChanged(nameof(AuthorId)); } }

        public double MaxBigBlind { get => _maxBigBlind; set { _maxBigBlind = value; RaisePropertyChanged(nameof(MaxBigBlind)); } }

        public double MaxBuyIn { get => _maxBuyIn; set { _maxBuyIn = value; RaisePropertyChanged(nameof(MaxBuyIn)); } }

        /// <summary>
        /// Only when this is on is MaxBigBlind passed as a limit.
        /// </summary>
        public bool LockByBigBlind { get => _lockMaxBigBlind; set { _lockMaxBigBlind = value; RaisePropertyChanged(nameof(LockByBigBlind)); } }

        public bool LockByBuyIn { get => _lockMaxBuyIn; set { _lockMaxBuyIn = value; RaisePropertyChanged(nameof(LockByBuyIn)); } }
        /// <summary>
        /// The hide and remove flags store the value without raising PropertyChanged, so changes
        /// made from code are not pushed to the view.
        /// </summary>
        public bool HideHudsPopupsInEditor { get => _hideHudPopups; set => _hideHudPopups = value; }
        public bool HideFiltersInEditor { get => _hideFiltersInEditor; set => _hideFiltersInEditor = value; }

        public bool HideDisplayOptionsInHudEditor { get => _hideDisplayOptions; set => _hideDisplayOptions = value; }

        public bool HideAutoDescriptions { get => _hideAutoDescription; set => _hideAutoDescription = value; }

        public bool RemoveIfNotPurchased { get => _removeIfNotPurchased; set => _removeIfNotPurchased = value; }

        private string _packId;
        

        private string _packTitle;

        private string _authorId;

        private double _maxBigBlind;

        private double _maxBuyIn;

        private bool _lockMaxBigBlind;

        private bool _lockMaxBuyIn;

        private bool _hideHudPopups;

        private bool _hideFiltersInEditor;

        private bool _hideDisplayOptions;

        private bool _hideAutoDescription;

        private bool _removeIfNotPurchased;

        /// <summary>
        /// Gets LockCommand property.
        /// </summary>
        public ICommand LockCommand { get => new RelayCommand(Lock,CanLock); }

        /// <summary>
        /// Checks only for null; emptiness and spaces are reported by the indexer, not enforced
        /// here.
        /// </summary>
        private bool CanLock()
        {
            return PackId != null && PackTitle != null && AuthorId != null;
        }

        private void Lock()
        {
                try
                {
                    // Pack id is AuthorId_PackId; e.g. author a1 and pack p2 give a1_p2, the same
                    // string used in the folder name shown on success.
                    var lockConfigOptions = new LockConfigOptions{PackId = AuthorId + "_" + PackId, PackName = PackTitle};
                    // A limit is passed only when its checkbox is on and the value is positive;
                    // e.g. LockByBigBlind true with MaxBigBlind 0 gives null, so no limit is
                    // applied.
                    lockConfigOptions.MaxBb = LockByBigBlind && MaxBigBlind > 0 ? MaxBigBlind : (double?) null;
                    lockConfigOptions.MaxBuyIn = LockByBuyIn && MaxBuyIn > 0 ? MaxBuyIn : (double?) null;
                    lockConfigOptions.HideDisplayOptionsInHudEditor = HideDisplayOptionsInHudEditor;
                    lockConfigOptions.HideHudsPopupsInEditor = HideHudsPopupsInEditor;
                    lockConfigOptions.HideFiltersInEditor = HideFiltersInEditor;
                    lockConfigOptions.HideAutoDescriptions = HideAutoDescriptions;
                    lockConfigOptions.RemoveIfNotPurchased = RemoveIfNotPurchased;

                    // Runs synchronously; an exception ends the run, leaving files already written
                    // in the output folder.
                    var result = LockConfigHelper.LockConfig(lockConfigOptions);

                    MessageBox.Show($"Successfully locked {result.FiltersLocked} filters, {result.ExpressionStatsLocked} expression stats, {result.HudProfilesLocked} huds, {result.PopupProfilesLocked} popups into {Environment.CurrentDirectory}\\{PackTitle}[{AuthorId + "_" + PackId}]");
                }
                catch (Exception e)
                {
                    // Shows the full exception text, including its stack trace.
                    MessageBox.Show(e.ToString());
                }

        }


        /// <summary>
        /// IDataErrorInfo per-field lookup: returns a message for an invalid field and null when it
        /// is valid or for any other property name.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                switch (columnName)
                {
                    case nameof(PackId):
                    {
                        if (string.IsNullOrWhiteSpace(PackId))
                            return "Can not be empty";
                        if (PackId.Contains(" "))
                            return "Contains spaces";
                        break;
                    }
                    case nameof(AuthorId):
                    {
                        if (string.IsNullOrWhiteSpace(AuthorId))
                            return "Can not be empty";
                        if (AuthorId.Contains(" "))
                            return "Contains spaces";
                        break;
                    }
                    // PackTitle is only checked for emptiness; unlike the ids, spaces are allowed.
                    case nameof(PackTitle) when string.IsNullOrWhiteSpace(PackTitle):
                        return "Can not be empty";
                }

                return null;
            }
        }

        private readonly string _error;

        /// <summary>
        /// Object-level error; it returns the readonly field, which nothing here assigns.
        /// </summary>
        public string Error => _error;
    }
}
