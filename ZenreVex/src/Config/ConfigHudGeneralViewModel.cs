/*
 * Holds general HUD settings in bindable properties between a ConfigHudGeneral model and its view.
 * SetModel copies each model value in, and every setter raises a change notification. GetModel
 * copies the values back onto the passed model and returns that same instance. The round trip is
 * not exact: area gaps are truncated to whole numbers, and stat gaps are raised to fixed minimums
 * on save. SetModel accepts whatever the model holds, so values below those minimums can still
 * appear in the view until the next save and reload.
 */
namespace ZenreVex.Config
{
    using System;

    public class ConfigHudGeneralViewModel : ConfigViewModelBase<ConfigHudGeneral>
    {
        private double _hudAreaGapX;
        private double _hudAreaGapY;
        private bool _hideHudIfFolded;
        private bool _isHudLocked;
        private bool _customGapBetweenStats;
        private double _gapBetweenStatsX;
        private double _gapBetweenStatsY;
        private bool _hideHudIfHeroFolded;
        private bool _enableHudScaling;
        private bool _enableHudBasedOnConvertedHh;
        private bool _updateHudOnlyOnHerosAction;

        public ConfigHudGeneralViewModel(ConfigHudGeneral model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        public override void SetModel(ConfigHudGeneral model)
        {
            HudAreaGapX = model.HudAreaGapX;
            HudAreaGapY = model.HudAreaGapY;
            HideHudIfFolded = model.HideHudIfFolded;
            IsHudLocked = model.IsHudLocked;
            GapBetweenStatsX = model.GapBetweenStatsX;
            GapBetweenStatsY = model.GapBetweenStatsY;
            CustomGapBetweenStats = model.CustomGapBetweenStats;
            HideHudIfHeroFolded = model.HideHudIfHeroFolded;
            EnableHudScaling = model.EnableHudScaling;
            EnableHudBasedOnConvertedHh = model.EnableHudBasedOnConvertedHh;
            UpdateHudOnlyOnHerosAction = model.UpdateHudOnlyOnHerosAction;
        }

        public override ConfigHudGeneral GetModel(ConfigHudGeneral model)
        {
            // The int cast truncates toward zero, so 12.7 is saved as 12 and -0.5 as 0. Fractional
            // gaps typed in the view are lost on save.
            model.HudAreaGapX = (int)HudAreaGapX;
            model.HudAreaGapY = (int)HudAreaGapY;
            model.HideHudIfFolded = HideHudIfFolded;
            model.IsHudLocked = IsHudLocked;
            model.CustomGapBetweenStats = CustomGapBetweenStats;
            // Floors are applied whether or not CustomGapBetweenStats is set: the vertical gap is
            // at least 3 and the horizontal gap at least 1. For example, a Y of 0 saves as 3,
            // while an X of 2.5 stays 2.5 because it is above its floor.
            model.GapBetweenStatsY = Math.Max(GapBetweenStatsY, 3);
            model.GapBetweenStatsX = Math.Max(GapBetweenStatsX, 1);
            model.HideHudIfHeroFolded = HideHudIfHeroFolded;
            model.EnableHudScaling = EnableHudScaling;
            model.EnableHudBasedOnConvertedHh = EnableHudBasedOnConvertedHh;
            model.UpdateHudOnlyOnHerosAction = UpdateHudOnlyOnHerosAction;

            return model;
        }

        /// <summary>
        /// Kept as double for binding, although GetModel stores only the truncated whole part.
        /// </summary>
        public double HudAreaGapX
        {
            get { return _hudAreaGapX; }
            set
            {
                _hudAreaGapX = value;
                RaisePropertyChanged("HudAreaGapX");
            }
        }

        public double HudAreaGapY
        {
            get { return _hudAreaGapY; }
            set
            {
                _hudAreaGapY = value;
                RaisePropertyChanged("HudAreaGapY");
            }
        }

        public bool HideHudIfFolded
        {
            get { return _hideHudIfFolded; }
            set
            {
                _hideHudIfFolded = value;
                RaisePropertyChanged("HideHudIfFolded");
            }
        }

        public bool IsHudLocked
        {
            get { return _isHudLocked; }
            set
            {
                _isHudLocked = value;
                RaisePropertyChanged("IsHudLocked");
            }
        }

        public bool CustomGapBetweenStats
        {
            get { return _customGapBetweenStats; }
            set
            {
                _customGapBetweenStats = value;
                RaisePropertyChanged("CustomGapBetweenStats");
            }
        }

        /// <summary>
        /// Any value is accepted here, including ones below the floor used in GetModel. This
        /// property is not updated to the clamped value after a save.
        /// </summary>
        public double GapBetweenStatsX
        {
            get { return _gapBetweenStatsX; }
            set
            {
                _gapBetweenStatsX = value;
                RaisePropertyChanged("GapBetweenStatsX");
            }
        }

        public double GapBetweenStatsY
        {
            get { return _gapBetweenStatsY; }
            set
            {
                _gapBetweenStatsY = value;
                RaisePropertyChanged("GapBetweenStatsY");
            }
        }

        public bool HideHudIfHeroFolded
        {
            get { return _hideHudIfHeroFolded; }
            set
            {
                _hideHudIfHeroFolded = value;
                RaisePropertyChanged("HideHudIfHeroFolded");
            }
        }

        public bool EnableHudScaling
        {
            get { return _enableHudScaling; }
            set
            {
                _enableHudScaling = value;
                RaisePropertyChanged("EnableHudScaling");
            }
        }

        public bool EnableHudBasedOnConvertedHh
        {
            get { return _enableHudBasedOnConvertedHh; }
            set
            {
                _enableHudBasedOnConvertedHh = value;
                RaisePropertyChanged("EnableHudBasedOnConvertedHh");
            }
        }

        public bool UpdateHudOnlyOnHerosAction
        {
            get { return _updateHudOnlyOnHerosAction; }
            set
            {
                _updateHudOnlyOnHerosAction = value;
                RaisePropertyChanged("UpdateHudOnlyOnHerosAction");
            }
        }
    }
}
