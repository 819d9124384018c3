/*
 * Holds the three cash-filter values behind editable properties and reports each edit to the
 * callback given to the constructor. Each setter stores its value, raises its change and calls
 * OnUpdated, which copies the current values into a new PlayersCashFilter through GetModel.
 * SetModel fills the fields directly, so loading a model updates the view but does not call the
 * callback.
 */
using System;
using Common;

namespace ZenreVex.Database
{
    /// <summary>
    /// Edits the cash filter of the players list; every change hands a new filter with the
    /// current values to the callback given.
    /// </summary>
    public class PlayersCashFilterViewModel : ViewModelBase<PlayersCashFilter>
    {
        private readonly Action<PlayersCashFilter> _onUpdated;
        private int _minHands;
        private double? _minVpip;
        private double? _maxVpip;

        public PlayersCashFilterViewModel(PlayersCashFilter model, Action<PlayersCashFilter> onUpdated)
            : base(model)
        {
            // The callback is invoked on every edit and on reset, so it must not be null by then.
            _onUpdated = onUpdated;
        }

        public int MinHands
        {
            get { return _minHands; }
            set { _minHands = value; RaisePropertyChanged(nameof(MinHands)); OnUpdated(); }
        }

        public double? MinVpip
        {
            get { return _minVpip; }
            set { _minVpip = value; RaisePropertyChanged(nameof(MinVpip)); OnUpdated(); }
        }

        public double? MaxVpip
        {
            get { return _maxVpip; }
            set { _maxVpip = value; RaisePropertyChanged(nameof(MaxVpip)); OnUpdated(); }
        }

        public override void SetModel(PlayersCashFilter model)
        {
            // The fields are set rather than the properties; going through the setters would call
            // the callback three times.
            _minHands = model.MinHands;
            _minVpip = model.MinVpip;
            _maxVpip = model.MaxVpip;
            RaisePropertyChanged(nameof(MinHands));
            RaisePropertyChanged(nameof(MinVpip));
            RaisePropertyChanged(nameof(MaxVpip));
        }

        public override PlayersCashFilter GetModel(PlayersCashFilter model)
        {
            model.MinHands = MinHands;
            model.MinVpip = MinVpip;
            model.MaxVpip = MaxVpip;
            return model;
        }

        /// <summary>
        /// Sets the default values, which let every player through, and reports them once.
        /// </summary>
        public void ResetExecute()
        {
            // A new filter has MinHands 0 and both VPIP bounds null, so the filter reported next
            // passes IsDefault.
            SetModel(new PlayersCashFilter());
            OnUpdated();
        }

        private void OnUpdated()
        {
            // A fresh filter each time gives the callback an object this view model never changes
            // afterwards.
            _onUpdated(GetModel(new PlayersCashFilter()));
        }
    }
}
