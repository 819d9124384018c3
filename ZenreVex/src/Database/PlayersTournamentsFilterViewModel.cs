using System;
using Common;

namespace ZenreVex.Database
{
    /// <summary>
    /// Edits the tournament filter of the players list; every change hands a new filter with the
    /// current values to the callback given.
    /// </summary>
    public class PlayersTournamentsFilterViewModel : ViewModelBase<PlayersTournametnsFilter>
    {
        private readonly Action<PlayersTournametnsFilter> _onUpdated;
        private int _minHands;

        public PlayersTournamentsFilterViewModel(PlayersTournametnsFilter model, Action<PlayersTournametnsFilter> onUpdated)
            : base(model)
        {
            _onUpdated = onUpdated;
        }

        public int MinHands
        {
            get { return _minHands; }
            set { _minHands = value; RaisePropertyChanged(nameof(MinHands)); OnUpdated(); }
        }

        public override void SetModel(PlayersTournametnsFilter model)
        {
            _minHands = model.MinHands;
            RaisePropertyChanged(nameof(MinHands));
        }

        public override PlayersTournametnsFilter GetModel(PlayersTournametnsFilter model)
        {
            model.MinHands = MinHands;
            return model;
        }

        /// <summary>
        /// Sets the default value, which lets every player through, and reports it once.
        /// </summary>
        public void ResetExecute()
        {
            SetModel(new PlayersTournametnsFilter());
            OnUpdated();
        }

        private void OnUpdated()
        {
            _onUpdated(GetModel(new PlayersTournametnsFilter()));
        }
    }
}
