using System;
using System.Collections.Generic;
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Screen state for a report's tournament filter; each range edit sends the whole filter to
    /// the observer.
    /// </summary>
    public class TournamentInfoFilterViewModel : ViewModelBase<TournamentInfoFilter>, IRangeChangedObserver
    {
        private readonly ITournamentFilterChangedObserver _observer;
        private RangeViewModel _buyIn;
        private RangeViewModel _initialStacksizeInBb;
        private RangeViewModel _tableSize;
        private RangeViewModel _totalPlayers;
        private bool _hasBounty;
        private Rooms? _room;

        /// <summary>
        /// The ranges are created in SetModel, so SetModel must run before GetModel or
        /// OnRangeChanged.
        /// </summary>
        public TournamentInfoFilterViewModel(TournamentInfoFilter model, ITournamentFilterChangedObserver observer, bool setModel, object parent)
            : base(model, setModel, parent)
        {
            _observer = observer;
        }

        public RangeViewModel BuyIn
        {
            get => _buyIn;
            set { _buyIn = value; RaisePropertyChanged(); }
        }

        public RangeViewModel InitialStacksizeInBb
        {
            get => _initialStacksizeInBb;
            set { _initialStacksizeInBb = value; RaisePropertyChanged(); }
        }

        public RangeViewModel TableSize
        {
            get => _tableSize;
            set { _tableSize = value; RaisePropertyChanged(); }
        }

        public RangeViewModel TotalPlayers
        {
            get => _totalPlayers;
            set { _totalPlayers = value; RaisePropertyChanged(); }
        }

        public bool HasBounty
        {
            get => _hasBounty;
            set { _hasBounty = value; RaisePropertyChanged(); }
        }

        public Rooms? Room
        {
            get => _room;
            set { _room = value; RaisePropertyChanged(); }
        }

        public override void SetModel(TournamentInfoFilter model)
        {
            // A fresh filter supplies the default range passed beside each model range.
            var def = new TournamentInfoFilter();
            BuyIn = new RangeViewModel(model.BuyIn, def.BuyIn, this, null);
            InitialStacksizeInBb = new RangeViewModel(model.InitialStacksizeInBb, def.InitialStacksizeInBb, this, null);
            // Table size can't be left open to the right; the other ranges may be.
            TableSize = new RangeViewModel(model.TableSize, def.TableSize, this, null) { IsRightInfinityPossible = false };
            TotalPlayers = new RangeViewModel(model.TotalPlayers, def.TotalPlayers, this, null);
            HasBounty = model.HasBounty;
            Room = model.Room;
        }

        public override TournamentInfoFilter GetModel(TournamentInfoFilter model)
        {
            model.BuyIn = BuyIn.GetModel();
            model.InitialStacksizeInBb = InitialStacksizeInBb.GetModel();
            model.TableSize = TableSize.GetModel();
            model.TotalPlayers = TotalPlayers.GetModel();
            model.HasBounty = HasBounty;
            model.Room = Room;
            return model;
        }

        /// <summary>
        /// Only range edits notify. Changes to HasBounty or Room reach the observer only with the
        /// next range edit. With no observer, edits are simply kept for GetModel.
        /// </summary>
        public void OnRangeChanged(Range range)
        {
            _observer?.OnTournamentFilterChanged(GetModel());
        }
    }
}
