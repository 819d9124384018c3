/*
 * Edits a game-type filter made of two numeric ranges plus flags for the betting structure, cash
 * or tournament play, Zoom and cap. The four betting-structure flags (IsNoLimit, IsLimit,
 * IsPotLimit and IsNoLimitOrPotLimit) act as one radio group: turning one on clears the other
 * three through their setters. IsCash and IsTourney form a second group that works the same way.
 * Turning a flag off clears nothing. SetModel loads a GameType through these setters, and GetModel
 * copies the resulting flags and ranges back.
 */
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
    public class GameTypeViewModel : ViewModelBase<GameType>
    {
        private bool _isNoLimit;
        public bool IsNoLimit
        {
            get { return this._isNoLimit; }
            set {
                this._isNoLimit = value;
                // Only a true value clears the other flags. Each cleared flag goes through its own
                // setter with false, so it raises its own PropertyChanged without clearing
                // anything further, which keeps the cascade one level deep.
                if (value)
                {
                    /// setting the other flags to false
                    this.IsPotLimit = false;
                    this.IsLimit = false;
                    this.IsNoLimitOrPotLimit = false;

                }
                RaisePropertyChanged("IsNoLimit");
            }
        }

        private bool _isLimit;
        public bool IsLimit{
            get { return this._isLimit; }
            set {
                this._isLimit = value;
                // This follows the same rule as IsNoLimit. For example, if IsNoLimit is true and
                // IsLimit is then set to true, IsLimit ends up true while IsNoLimit, IsPotLimit
                // and IsNoLimitOrPotLimit end up false.
                if (value)
                {
                    /// setting the other flags to false
                    this.IsPotLimit = false;
                    this.IsNoLimit = false;
                    this.IsNoLimitOrPotLimit = false;
                }
                RaisePropertyChanged("IsLimit");
            }
        }

        private bool _isPotLimit;
        public bool IsPotLimit{
            get { return this._isPotLimit; }
            set {
                this._isPotLimit = value;
                if (value)
                {
                    /// setting the other flags to false
                    this.IsLimit = false;
                    this.IsNoLimit = false;
                    this.IsNoLimitOrPotLimit = false;
                }

                RaisePropertyChanged("IsPotLimit");
            }
        }

        private bool _isCash;
        public bool IsCash{
            get { return this._isCash; }
            set {
                this._isCash = value;
                // IsCash and IsTourney exclude each other, but setting one to false does not turn
                // the other on, so both can end up false.
                if (value)
                {
                    /// setting the other flags to false
                    this.IsTourney = false;

                }

                RaisePropertyChanged("IsCash");
            }
        }

        private bool _isTourney;
        public bool IsTourney{
            get { return this._isTourney; }
            set {
                this._isTourney = value;
                if (value)
                {
                    /// setting the other flags to false
                    this.IsCash = false;

                }
                RaisePropertyChanged("IsTourney");
            }
        }

        /// <summary>
        /// IsZoom and IsCap are independent flags with no exclusivity rule.
        /// </summary>
        private bool _isZoom;
        public bool IsZoom{
            get { return this._isZoom; }
            set { this._isZoom = value;
                RaisePropertyChanged("IsZoom");
            }
        }

        private bool _isCap;
        public bool IsCap
        {
            get { return this._isCap; }
            set
            {
                this._isCap = value;
                RaisePropertyChanged("IsCap");
            }
        }

        private RangeViewModel _playersInHandRange;
        public RangeViewModel PlayersInHandRange
        {
            get { return this._playersInHandRange; }
            set {
                this._playersInHandRange = value;
                this.RaisePropertyChanged("PlayersInHandRange");
            }
        }

        private RangeViewModel _BBAmountRange;
        public RangeViewModel BBAmountRange
        {
            get { return this._BBAmountRange; }
            set
            {
                this._BBAmountRange = value;
                this.RaisePropertyChanged("BBAmountRange");
            }
        }

        private bool _isNoLimitOrPotLimit;
        public bool IsNoLimitOrPotLimit
        {
            get { return this._isNoLimitOrPotLimit; }
            set
            {
                this._isNoLimitOrPotLimit = value;
                // Despite its name, this flag is exclusive with IsNoLimit and IsPotLimit as well:
                // setting it true clears both rather than implying them.
                if (value)
                {
                    /// setting the other flags to false
                    this.IsPotLimit = false;
                    this.IsLimit = false;
                    this.IsNoLimit = false;

                }
                RaisePropertyChanged("IsNoLimitOrPotLimit");
            }
        }

        /// <summary>
        /// Forwards the model, the setModel flag and the parent unchanged to ViewModelBase.
        /// </summary>
        public GameTypeViewModel(GameType model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {

        }

        public override void SetModel(GameType model)
        {
            // The players-in-hand range is built with IsRightInfinityPossible turned off, while
            // the big-blind range keeps the RangeViewModel default.
            this.PlayersInHandRange = new RangeViewModel(model.PlayersInHandRange) { IsRightInfinityPossible = false };
            this.BBAmountRange = new RangeViewModel(model.BBAmountRange);
            // The order of these assignments matters because each true flag clears its group. If
            // the model had both IsNoLimit and IsLimit true, IsLimit is assigned later and wins,
            // leaving IsNoLimit false. Likewise, IsTourney is assigned after IsCash, so it wins if
            // both are true.
            this.IsNoLimit = model.IsNoLimit;
            this.IsLimit = model.IsLimit;
            this.IsPotLimit = model.IsPotLimit;
            this.IsNoLimitOrPotLimit = model.IsNoLimitOrPotLimit;
            this.IsCash = model.IsCash;
            this.IsTourney = model.IsTourney;
            this.IsZoom = model.IsZoom;
            this.IsCap = model.IsCap;
        }

        /// <summary>
        /// Writes into the given instance and returns it. The ranges are rebuilt from the range
        /// view models. The flags written back already satisfy the exclusivity enforced by the
        /// setters, so a model loaded with conflicting flags comes back with at most one true flag
        /// in each group.
        /// </summary>
        public override GameType GetModel(GameType model)
        {
            model.PlayersInHandRange = this.PlayersInHandRange.GetModel();
            model.BBAmountRange = this.BBAmountRange.GetModel();
            model.IsNoLimit = this.IsNoLimit;
            model.IsLimit = this.IsLimit;
            model.IsPotLimit = this.IsPotLimit;
            model.IsNoLimitOrPotLimit = this.IsNoLimitOrPotLimit;
            model.IsCash = this.IsCash;
            model.IsTourney = this.IsTourney;
            model.IsZoom = this.IsZoom;
            model.IsCap = this.IsCap;

            return model;
        }
    }
}
