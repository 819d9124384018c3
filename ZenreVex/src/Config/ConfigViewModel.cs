/*
 * Gathers every settings section of the configuration window into one view model. The constructor
 * builds one child view model per section, mostly over that section's settings object, and exposes
 * each child through a property that raises a change notification when replaced. SaveCommand asks
 * most sections in a fixed order to save only what changed. The two reset commands first ask for
 * confirmation, then reset a group of related sections together. Selecting the databases tab
 * starts loading the database list without waiting for it to finish.
 */
using System;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using MaterialDalronexDesign;

namespace ZenreVex.Config
{
    /// <summary>
    /// Derives from ObservableObject to get RaisePropertyChanged. Window bindings reach each
    /// section's values through the properties below, so replacing a child after construction only
    /// reaches the UI because each setter raises a notification.
    /// </summary>
    public class ConfigViewModel : ObservableObject
    {
        #region Fields

        /// <summary>
        /// Backing fields for the section properties. The constructor assigns them through the
        /// properties, so the first binding pass already sees every child.
        /// </summary>
        ConfigHandViewViewModel _configHandView;
        ConfigNotesViewModel _configNotes;               
        ConfigGameTypesViewModel _configGameTypes;
        ConfigMaintainanceViewModel _maintainance;
        ConfigDataViewGeneralViewModel _dataViewGeneral;
        ConfigPopupDataViewViewModel _popupDataView;
        ConfigHudDataViewViewModel _hudDataView;        
        ConfigPreflopDiagramViewModel _preflopDiagram;
        /// <summary>
        /// Qualified with Postflop_Diagram because this view model type sits in that nested
        /// namespace rather than in ZenreVex.Config.
        /// </summary>
        Postflop_Diagram.ConfigPostflopDiagramViewModel _postflopDiagram;
        ConfigAutoImportViewModel _autoImport;
        ConfigHudGeneralViewModel _hudGeneral;
        ConfigNotesIconViewModel _notesIcon;
        ConfigStatsPopupGeneralViewModel _statsPopupGeneral;
        ConfigBoardGroupsViewModel _boardGroups;
        ConfigBetSizingViewModel _betSizings;
        ConfigRoomsViewModel _rooms;
        ConfigColorMarkersViewModel _colorMarkers;        
        ConfigDatabaseViewModel _database;   
        ConfigStatsBuildingViewModel _manualImport;
        ConfigReplayerViewModel _replayer;
        NavigationMenuViewModel _navigationMenu;
        ConfigLogginViewModel _logging;
        RegistrationDialogViewModel _registrationDialog;
        ConfigPlayerAliasesViewModel _aliases;
        ConfigCurrenciesViewModel _currencies;
        ConfigDatabasesViewModel _databases;
        ConfigLanguagesViewModel _languages;

        /// <summary>
        /// Backing field for the databases tab flag. Setting it to true through the property is
        /// what starts a database load.
        /// </summary>
        bool _isDatabasesTabSeleceted;
        private ICommand _saveCommand;
        /// <summary>
        /// Backing field for IsSelected. Nothing in this class reads it.
        /// </summary>
        bool _isSelected;
        #endregion

        /// <summary>
        /// Each section loads from its settings file; SaveCommand saves the changed ones.
        /// </summary>
        public ConfigViewModel()
        {
            // ConfigHandView, RegistrationDialog, Aliases and Databases are built without a
            // settings argument, unlike the other sections.
            ConfigHandView = new ConfigHandViewViewModel();
            // global:: is required here and on the next line because inside this class ConfigNotes
            // and ConfigGameTypes name the properties below, whose types differ from the settings
            // classes. Without it, ConfigNotes.I would be looked up as a member of
            // ConfigNotesViewModel.
            ConfigNotes = new ConfigNotesViewModel(global::ZenreVex.Config.ConfigNotes.I);
            ConfigGameTypes = new ConfigGameTypesViewModel(global::ZenreVex.Config.ConfigGameTypes.I);
            // Maintainance gets its filters child through an object initializer and takes no
            // settings object. It is also left out of SaveIfChanged.
            Maintainance = new ConfigMaintainanceViewModel { FiltersMaintainance = new FiltersMaintainaceViewModel() };
            DataViewGeneral = new ConfigDataViewGeneralViewModel(ConfigDataViewGeneral.I);
            PopupDataView = new ConfigPopupDataViewViewModel(ZenreVex.DataView.ConfigPopupDataView.I);
            HudDataView = new ConfigHudDataViewViewModel(ZenreVex.Hud.ConfigHudDataView.I);
            PreflopDiagram = new ConfigPreflopDiagramViewModel(ConfigPreflopDiagram.I);
            PostflopDiagram = new Postflop_Diagram.ConfigPostflopDiagramViewModel(ConfigPostflopDiagram.I);
            AutoImport = new ConfigAutoImportViewModel(ConfigAutoImport.I);
            HudGeneral = new ConfigHudGeneralViewModel(ConfigHudGeneral.I);
            NotesIcon = new ConfigNotesIconViewModel(ConfigNotesIcon.I);
            StatsPopupGeneral = new ConfigStatsPopupGeneralViewModel(ZenreVex.DataView.ConfigStatsPopupGeneral.I);
            BoardGroups = new ConfigBoardGroupsViewModel(ConfigBoardGroups.I);
            BetSizings = new ConfigBetSizingViewModel(ConfigBetSizing.I);
            // The Rooms section is built over ConfigHeronames from the Import namespace rather
            // than over a class named after rooms.
            Rooms = new ConfigRoomsViewModel(ZenreVex.Import.ConfigHeronames.I);
            ColorMarkers = new ConfigColorMarkersViewModel(ConfigColorMarkers.I);
            Database = new ConfigDatabaseViewModel(ConfigDbServer.I);
            ManualImport = new ConfigStatsBuildingViewModel(ConfigStatsBuilding.I);
            Replayer = new ConfigReplayerViewModel(ConfigReplayer.I);
            NavigationMenu = new NavigationMenuViewModel(ZenreVex.Properties.Config.Settings);
            Logging = new ConfigLogginViewModel(ConfigLogging.I);
            RegistrationDialog = new RegistrationDialogViewModel();
            Aliases = new ConfigPlayerAliasesViewModel();
            Currencies = new ConfigCurrenciesViewModel(ConfigCurrencies.I);
            Databases = new ConfigDatabasesViewModel();
            Languages = new ConfigLanguagesViewModel(ConfigLanguage.I);

            // The command is created once here and wraps SaveIfChanged, so every execution runs
            // the whole save sequence below.
            SaveCommand = new RelayCommand(SaveIfChanged);
        }

        #region Properties
        public ConfigHandViewViewModel ConfigHandView
        {
            get
            {
                return _configHandView;
            }
            set
            {
                _configHandView = value;
                // The string passed must match the property name exactly, or bound controls are
                // not refreshed. The setter notifies even when the same instance is assigned
                // again.
                RaisePropertyChanged("ConfigHandView");
            }         
        }

        /// <summary>
        /// Same pattern as ConfigHandView: store the new child, then notify under the property's
        /// own name.
        /// </summary>
        public ConfigNotesViewModel ConfigNotes
        {
            get
            {
                return _configNotes;
            }
            set
            {
                _configNotes = value;
                RaisePropertyChanged("ConfigNotes");
            }
        }       
        
        public ConfigGameTypesViewModel ConfigGameTypes
        {
            get
            {
                return _configGameTypes;
            }
            set
            {
                _configGameTypes = value;
                RaisePropertyChanged("ConfigGameTypes");
            }
        }      

        public ConfigMaintainanceViewModel Maintainance
        {
            get
            {
                return _maintainance;
            }
            set
            {
                _maintainance = value;
                RaisePropertyChanged("Maintainance");
            }
        }         

        public ConfigDataViewGeneralViewModel DataViewGeneral
        {
            get
            {
                return _dataViewGeneral;
            }
            set
            {
                _dataViewGeneral = value;
                RaisePropertyChanged("DataViewGeneral");
            }
        }       

        public ConfigPopupDataViewViewModel PopupDataView
        {
            get
            {
                return _popupDataView;
            }
            set
            {
                _popupDataView = value;
                RaisePropertyChanged("PopupDataView");
            }
        }
            
        public ConfigHudDataViewViewModel HudDataView
        {
            get
            {
                return _hudDataView;
            }
            set
            {
                _hudDataView = value;
                RaisePropertyChanged("HudDataView");
            }
        }
        
        public ConfigPreflopDiagramViewModel PreflopDiagram
        {
            get
            {
                return _preflopDiagram;
            }
            set
            {
                _preflopDiagram = value;

                RaisePropertyChanged("PreflopDiagram");
            }
        }

        /// <summary>
        /// Returns the postflop diagram child built in the constructor. Assigning a new one
        /// notifies bindings after the field is updated.
        /// </summary>
        public Postflop_Diagram.ConfigPostflopDiagramViewModel PostflopDiagram
        {
            get
            {
                return _postflopDiagram;
            }
            set
            {
                _postflopDiagram = value;

                RaisePropertyChanged("PostflopDiagram");
            }
        }

        public ConfigAutoImportViewModel AutoImport
        {
            get
            {
                return _autoImport;
            }
            set
            {
                _autoImport = value;
                RaisePropertyChanged("AutoImport");
            }
        }

        public ConfigHudGeneralViewModel HudGeneral
        {
            get
            {
                return _hudGeneral;
            }
            set
            {
                _hudGeneral = value;
                RaisePropertyChanged("HudGeneral");
            }
        }

        public ConfigNotesIconViewModel NotesIcon
        {
            get
            {
                return _notesIcon;
            }
            set
            {
                _notesIcon = value;
                RaisePropertyChanged("NotesIcon");
            }
        }

        public ConfigStatsPopupGeneralViewModel StatsPopupGeneral
        {
            get
            {
                return _statsPopupGeneral;
            }
            set
            {
                _statsPopupGeneral = value;
                RaisePropertyChanged("StatsPopupGeneral");
            }
        }

        public ConfigBoardGroupsViewModel BoardGroups
        {
            get
            {
                return _boardGroups;
            }
            set
            {
                _boardGroups = value;
                RaisePropertyChanged("BoardGroups");
            }
        }
        
        public ConfigBetSizingViewModel BetSizings
        {
            get
            {
                return _betSizings;
            }
            set
            {
                _betSizings = value;
                RaisePropertyChanged("BetSizings");
            }
        }

        

        /// <summary>
        /// Bindings for the rooms section read this property, whose value wraps the ConfigHeronames
        /// settings.
        /// </summary>
        public ConfigRoomsViewModel Rooms
        {
            get
            {
                return _rooms;
            }
            set
            {
                _rooms = value;
                RaisePropertyChanged("Rooms");
            }
        }

        public ConfigColorMarkersViewModel ColorMarkers
        {
            get
            {
                return _colorMarkers;
            }
            set
            {
                _colorMarkers = value;
                RaisePropertyChanged("ColorMarkers");
            }
        }                  

        /// <summary>
        /// Database is never saved by SaveIfChanged, so changes made through it are not written by
        /// SaveCommand.
        /// </summary>
        public ConfigDatabaseViewModel Database
        {
            get
            {
                return _database;
            }
            set
            {
                _database = value;
                RaisePropertyChanged("Database");
            }
        }

        public ConfigStatsBuildingViewModel ManualImport
        {
            get
            {
                return _manualImport;
            }
            set
            {
                _manualImport = value;
                RaisePropertyChanged("ManualImport");
            }
        }

        public ConfigReplayerViewModel Replayer
        {
            get
            {
                return _replayer;
            }
            set
            {
                _replayer = value;
                RaisePropertyChanged("Replayer");
            }
        }
        
        /// <summary>
        /// NavigationMenu is also absent from SaveIfChanged.
        /// </summary>
        public NavigationMenuViewModel NavigationMenu
        {
            get
            {
                return _navigationMenu;
            }
            set
            {
                _navigationMenu = value;
                RaisePropertyChanged("NavigationMenu");
            }
        }

        public ConfigLogginViewModel Logging
        {
            get {
                return _logging;
            }
            set
            {
                _logging = value;
                RaisePropertyChanged("Logging");
            }
        }

        public RegistrationDialogViewModel RegistrationDialog
        {
            get
            {
                return _registrationDialog;                
            }            
            set
            {
                _registrationDialog = value;
                RaisePropertyChanged("RegistrationDialog");
            }
        }

        public ConfigPlayerAliasesViewModel Aliases
        {
            get
            {
                return _aliases;
            }
            set
            {
                _aliases = value;
                RaisePropertyChanged("Aliases");
            }
        }

        public ConfigCurrenciesViewModel Currencies
        {
            get
            {
                return _currencies;
            }
            set
            {
                _currencies = value;
                RaisePropertyChanged("Currencies");
            }
        }

        /// <summary>
        /// Databases is filled by LoadDatabasesAsync whenever IsDatabasesTabSeleceted becomes true,
        /// not in the constructor.
        /// </summary>
        public ConfigDatabasesViewModel Databases
        {
            get
            {
                return _databases;
            }
            set
            {
                _databases = value;
                RaisePropertyChanged("Databases");
            }
        }

        public ConfigLanguagesViewModel Languages
        {
            get
            {
                return _languages;
            }
            set
            {
                _languages = value;
                RaisePropertyChanged("Languages");
            }
        }
        /// <summary>
        /// Bound to the databases tab selection state. Unlike the section properties, its setter
        /// also has a side effect.
        /// </summary>
        public bool IsDatabasesTabSeleceted
        {
            get
            {
                return _isDatabasesTabSeleceted;
            }
            set
            {                
                _isDatabasesTabSeleceted = value;

                // The notification goes out before the load starts, so bound controls see the new
                // tab state even while the list is still loading.
                RaisePropertyChanged("IsDatabasesTabSeleceted");

                // Only a change to true triggers loading. Deselecting the tab does nothing, and
                // each later selection calls Load again.
                if(value == true)
                { 
                    LoadDatabasesAsync();                        
                }
            }
        }
        #endregion

        #region Commands     
        /// <summary>
        /// async void lets the property setter call this without awaiting. The setter returns at
        /// the first incomplete await, and Databases.Load finishes afterwards on its own.
        /// </summary>
        private async void LoadDatabasesAsync()
        {
            await Databases.Load();
        }
        
        /// <summary>
        /// The setter raises no notification, so a command assigned after the window has bound to
        /// SaveCommand would not reach the bound control.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                return _saveCommand;
            }
            set
            {
                _saveCommand = value;
            }
        }
        
        /// <summary>
        /// Plain flag with no change notification. Writes from a binding are stored, but code that
        /// sets it does not refresh the UI.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
            }
        }   

        /// <summary>
        /// Each read builds a new RelayCommand, so two reads return different instances that both
        /// run DoResetToDefaultDataViewGeneralCommand.
        /// </summary>
        public ICommand ResetToDefaultDataViewGeneralCommand
        {
            get
            {
                return new RelayCommand(DoResetToDefaultDataViewGeneralCommand);
            }
        }

        /// <summary>
        /// Same as above: a fresh command per read, running DoResetToDefaultHudGeneralCommand.
        /// </summary>
        public ICommand ResetToDefaultHudGeneralCommand
        {
            get
            {
                return new RelayCommand(DoResetToDefaultHudGeneralCommand);
            }
        }

        /// <summary>
        /// Calls each section in a fixed order. If one throws, the later sections are not saved in
        /// that run. Maintainance, Database, NavigationMenu, RegistrationDialog and Databases are
        /// not called. Every child called here must be non-null, since none is checked.
        /// </summary>
        void SaveIfChanged()
        {                             
            ConfigHandView.SaveIfChanged();
            ConfigNotes.SaveIfChanged();
            ConfigGameTypes.SaveIfChanged();
            DataViewGeneral.SaveIfChanged();
            PopupDataView.SaveIfChanged();
            HudDataView.SaveIfChanged();
            PreflopDiagram.SaveIfChanged();
            PostflopDiagram.SaveIfChanged();
            AutoImport.SaveIfChanged();
            HudGeneral.SaveIfChanged();
            NotesIcon.SaveIfChanged();
            StatsPopupGeneral.SaveIfChanged();
            BoardGroups.SaveIfChanged();
            BetSizings.SaveIfChanged();               

            Rooms.SaveIfChanged();
            ColorMarkers.SaveIfChanged();

            ManualImport.SaveIfChanged();                                       
            Replayer.SaveIfChanged();                  

            Logging.SaveIfChanged();
            // Aliases is the one section saved unconditionally through Save rather than
            // SaveIfChanged.
            Aliases.Save();
            Currencies.SaveIfChanged();
            Languages.SaveIfChanged();
        }

        void DoResetToDefaultDataViewGeneralCommand()
        {
            // Only a Yes answer proceeds. No or Cancel leaves every section untouched.
            if (Workflow.Get<IMessageDialogService>().ShowYesNoCancelDialog(ZenreVex.Properties.Common.AreYouSure, false) == System.Windows.MessageBoxResult.Yes)
            {
                // The general data view, HUD data view and popup data view are reset together in
                // one confirmation. These resets only change the children; writing the result
                // depends on a later SaveCommand, which calls SaveIfChanged on each of them.
                DataViewGeneral.ResetToDefault();
                HudDataView.ResetToDefault();
                PopupDataView.ResetToDefault();
            }
        }

        void DoResetToDefaultHudGeneralCommand()
        {
            // Same confirmation pattern as the data view reset, asking the same question.
            if (Workflow.Get<IMessageDialogService>().ShowYesNoCancelDialog(ZenreVex.Properties.Common.AreYouSure, false) == System.Windows.MessageBoxResult.Yes)
            {
                // Resets the HUD general settings and the notes icon settings as one group.
                HudGeneral.ResetToDefault();
                NotesIcon.ResetToDefault();
            }
        }
        #endregion
    }
}
