/*
 * Keeps a dialog's report filter editable while a summary list of removable cells tracks the last
 * applied filter. The constructor stores a baseline copy of the incoming filter, wraps the filter
 * in a ReportFilterViewModel and builds one cell for each criterion that differs from a default
 * ReportFilter. Closing the popup, the apply command, the reset command and removing a cell each
 * compare or replace that baseline, then pass the new filter to the observer. Two flags stop the
 * popup setter from applying again while apply or reset closes the popup itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;
using Microsoft.Practices.Prism;

namespace ZenreVex.DataView
{
    using ZenreVex.Properties;

    public class ReportFilterDialogViewModel : ObservableObject
    {
        /// <summary>
        /// Receives every filter that apply, reset or cell removal commits.
        /// </summary>
        private readonly IReportFilterChangedObserver _reportFilterChangedObserver;
        /// <summary>
        /// Set only while ResetFilters runs, so that its own popup close does not start
        /// ApplyFilter.
        /// </summary>
        private bool _isReverting;
        /// <summary>
        /// Set only while ApplyFilter runs, so that closing the popup inside it does not call
        /// ApplyFilter again.
        /// </summary>
        private bool _applyingFilter;
        /// <summary>
        /// Baseline of the last committed filter. ApplyFilter compares the edited model against it
        /// to decide whether anything needs to be reported.
        /// </summary>
        private ReportFilter _initialFilter;
        private ReportFilterViewModel _reportFilter;
        private ObservableCollection<ReportFilterCellViewModel> _filterCells;
        private bool _isPopupOpened;
        private RelayCommand<ReportFilterCellViewModel> _removeFilterCell;

        /// <summary>
        /// The dialog's filter view model reports to no one; edits reach the observer when the
        /// filter is applied.
        /// </summary>
        public ReportFilterDialogViewModel(IReportFilterChangedObserver reportFilterChangedObserver, ReportFilter filter)
        {
            // ReportFilter must be assigned before FilterCells, because GetFilterCells reads the
            // action filter from the ReportFilter view model while the collection enumerates it.
            _reportFilterChangedObserver = reportFilterChangedObserver;
            _initialFilter = filter.CloneByProto();
            ReportFilter = new ReportFilterViewModel(filter, null);
            FilterCells = new ObservableCollection<ReportFilterCellViewModel>(GetFilterCells(filter));
            RemoveFilterCellCommand = new RelayCommand<ReportFilterCellViewModel>(RemoveFilterCell);
        }
        
        public ReportFilterViewModel ReportFilter
        {
            get => _reportFilter;
            set
            {
                _reportFilter = value;
                RaisePropertyChanged(() => ReportFilter);
            }
        }
        
        public ObservableCollection<ReportFilterCellViewModel> FilterCells
        {
            get => _filterCells;
            set
            {
                _filterCells = value; 
                RaisePropertyChanged(() => FilterCells);
            }
        }
        
        public bool IsPopupOpened
        {
            get => _isPopupOpened;
            set
            {
                // PropertyChanged is raised even when the value is unchanged. Only a real
                // transition can lead on to applying.
                var changed = _isPopupOpened != value;
                
                _isPopupOpened = value;
                RaisePropertyChanged(() => IsPopupOpened);
                
                if (!changed) 
                    return;
                
                // Only a true-to-false transition applies the filter, so closing the popup commits
                // the edits. Closes caused by ApplyFilter or ResetFilters are skipped by the
                // flags.
                if (_isPopupOpened || _applyingFilter || _isReverting)
                    return;

                ApplyFilter();
            }
        }

        /// <summary>
        /// Each read of this property returns a new RelayCommand instance. The same is true of
        /// ResetFilterCommand.
        /// </summary>
        public ICommand ApplyFilterCommand => new RelayCommand(ApplyFilter);
        
        public ICommand ResetFilterCommand => new RelayCommand(ResetFilters);

        /// <summary>
        /// Assigned once in the constructor. Each cell passes itself as the parameter to this
        /// command.
        /// </summary>
        public RelayCommand<ReportFilterCellViewModel> RemoveFilterCellCommand
        {
            get => _removeFilterCell;
            set => _removeFilterCell = value;
        }
        
        private void ResetFilters()
        {
            // The flag must be set before the popup closes, otherwise the setter would call
            // ApplyFilter on the half-reset state.
            _isReverting = true;
            
            IsPopupOpened = false;
            
            var defFilter = new ReportFilter();
            // The editor always shows the default filter, even when nothing is reported
            // afterwards.
            ReportFilter.SetModel(defFilter);
            // When the baseline already equals the default, the observer is not notified and the
            // cells are left as they are.
            if (_initialFilter.Equals(defFilter))
            {
                _isReverting = false;
                return;
            }
            
            // Clearing every cell matches the default filter, because GetFilterCells yields cells
            // only for criteria that differ from a default ReportFilter.
            _initialFilter = defFilter.CloneByProto();
            
            FilterCells.Clear();

            _reportFilterChangedObserver.OnReportFilterChanged(defFilter);
            _isReverting = false;
        }
        
        private void ApplyFilter()
        {
            // The flag stays set until every exit path below, so the popup close on the next line
            // returns early in the setter.
            _applyingFilter = true;

            IsPopupOpened = false;
            
            var model = ReportFilter.GetModel();
            // An unchanged filter is not reported again, and the cells are not rebuilt.
            if (model.Equals(_initialFilter))
            {
                _applyingFilter = false;
                return;
            }

            // When the old and new filters both match every hand, the result is the same even if
            // their fields differ. Nothing is reported, and the baseline keeps its older value. If
            // only one of them hits all hands, the filter is committed.
            if (model.HitsAllHands() && _initialFilter.HitsAllHands())
            {
                _applyingFilter = false;
                return;
            }
            
            // Cells are rebuilt from the new model before the observer hears about it, so the
            // summary already matches when the observer acts.
            CreateFilterCells(model);
           
            _reportFilterChangedObserver.OnReportFilterChanged(model);
           
            // The baseline moves only after the observer has been notified.
            _initialFilter = model.CloneByProto();

            _applyingFilter = false;
        }
        
        private void RemoveFilterCell(ReportFilterCellViewModel filterCell)
        {
            // Only this cell is removed. The other cells are not rebuilt, because clearing one
            // criterion leaves the others as they were.
            FilterCells.Remove(filterCell);
            
            var filter = ReportFilter.GetModel();
            
            // The cell's action writes the default value back into its single field of the model
            // taken from the editor.
            filterCell.ClearValueAction.Invoke(filter);
            // Pushing the changed model back keeps the editor in step with the removed cell.
            ReportFilter.SetModel(filter);
            
            // Removal commits at once. The baseline moves and the observer is notified without the
            // equality checks used in ApplyFilter.
            _initialFilter = filter.CloneByProto();
            
            _reportFilterChangedObserver.OnReportFilterChanged(filter);
        }

        private void CreateFilterCells(ReportFilter filter)
        {
            FilterCells.Clear();
            // Replaces the whole list so that cell order follows the yield order in
            // GetFilterCells.
            FilterCells.AddRange(GetFilterCells(filter));
        }

        /// <summary>
        /// Runs lazily as an iterator, and yields cells in a fixed order: hand-data criteria, then
        /// action cells, then tournament criteria. Each cell pairs a label with an action that
        /// resets one field of a given filter to the value of a freshly built default ReportFilter.
        /// The test for a range criterion is that Overlaps against the default range with tolerance
        /// 0 returns false.
        /// </summary>
        private IEnumerable<ReportFilterCellViewModel> GetFilterCells(ReportFilter filter)
        {
            // A fresh default filter supplies both the values to compare against and the values
            // that each clear action restores.
            var defFilter = new ReportFilter();
            var defHandFilter = defFilter.ReportHandDataFilter;
            var defTrnyFilter = defFilter.TournamentInfoFilter;
            var handFilter = filter.ReportHandDataFilter;
            var trnyFilter = filter.TournamentInfoFilter;

            // The room label reads Room.Value, so this cell is built only when the room differs
            // from the default.
            if (handFilter.Room != defHandFilter.Room)
                yield return new ReportFilterCellViewModel($"{Poker.Room}: {handFilter.Room.Value.FullName()}",
                                                           x => x.ReportHandDataFilter.Room = defHandFilter.Room);
            
            if (!handFilter.FishCount.Overlaps(defHandFilter.FishCount, 0d))
                yield return new ReportFilterCellViewModel($"{Poker.FishCount}: {handFilter.FishCount.ToStringRounded()}",
                                                           x => x.ReportHandDataFilter.FishCount = defHandFilter.FishCount);
            
            if (!handFilter.BbAmount.Overlaps(defHandFilter.BbAmount, 0d))
                yield return new ReportFilterCellViewModel($"{Poker.BigBlindSize}: {handFilter.BbAmount.ToStringRounded()}",
                                                           x => x.ReportHandDataFilter.BbAmount = defHandFilter.BbAmount);
            
            if (!handFilter.PlayersInHand.Overlaps(defHandFilter.PlayersInHand, 0d))
                yield return new ReportFilterCellViewModel($"{Poker.PlayersInHand}: {handFilter.PlayersInHand.ToStringRounded()}",
                                                           x => x.ReportHandDataFilter.PlayersInHand = defHandFilter.PlayersInHand);
            
            if (!handFilter.TableSize.Overlaps(defHandFilter.TableSize, 0d))
                yield return new ReportFilterCellViewModel($"{Poker.TableSize}: {handFilter.TableSize.ToStringRounded()}",
                                                           x => x.ReportHandDataFilter.TableSize = defHandFilter.TableSize);
            
            if (!handFilter.InitialStacksize.Overlaps(defHandFilter.InitialStacksize, 0d))
                yield return new ReportFilterCellViewModel($"{PopupHudEditor.InitialStacksize}: {handFilter.InitialStacksize.ToStringRounded()}",
                                                           x => x.ReportHandDataFilter.InitialStacksize = defHandFilter.InitialStacksize);
            
            // DistanceToFish and WentToShowdown count as set whenever they are non-null, and
            // clearing sets them back to null.
            if (handFilter.DistanceToFish != null)
                yield return new ReportFilterCellViewModel($"{Poker.DistanceToFish}: {handFilter.DistanceToFish}",
                                                           x => x.ReportHandDataFilter.DistanceToFish = null);
            
            if (!handFilter.MaxFishVpip.Overlaps(defHandFilter.MaxFishVpip, 0d))
                yield return new ReportFilterCellViewModel($"{Poker.FishVpip}: {handFilter.MaxFishVpip.ToStringRounded()}",
                                                           x => x.ReportHandDataFilter.MaxFishVpip = defHandFilter.MaxFishVpip);
            
            if (!handFilter.CurrentSessionLengthMinutes.Overlaps(defHandFilter.CurrentSessionLengthMinutes, 0d))
                yield return new ReportFilterCellViewModel($"{Poker.CurrentSessionLengthMinutes}: {handFilter.CurrentSessionLengthMinutes.ToStringRounded()}",
                                                           x => x.ReportHandDataFilter.CurrentSessionLengthMinutes = defHandFilter.CurrentSessionLengthMinutes);
            
            // Each boolean flag below yields a cell only while it is true, and its clear action
            // sets it to false.
            if (handFilter.IsZoom)
                yield return new ReportFilterCellViewModel(Poker.IsZoom,
                                                           x => x.ReportHandDataFilter.IsZoom = false);
            
            if (handFilter.IsCap)
                yield return new ReportFilterCellViewModel(Poker.IsCap,
                                                           x => x.ReportHandDataFilter.IsCap = false);
            
            if (handFilter.IsLimit)
                yield return new ReportFilterCellViewModel(Poker.IsLimit,
                                                           x => x.ReportHandDataFilter.IsLimit = false);
            
            if (handFilter.IsPotLimit)
                yield return new ReportFilterCellViewModel(Poker.IsPotLimit,
                                                           x => x.ReportHandDataFilter.IsPotLimit = false);
            
            if (handFilter.IsNoLimit)
                yield return new ReportFilterCellViewModel(Poker.IsNoLimit,
                                                           x => x.ReportHandDataFilter.IsNoLimit = false);
            
            if (handFilter.IsHoldem)
                yield return new ReportFilterCellViewModel(Poker.IsHoldem,
                                                           x => x.ReportHandDataFilter.IsHoldem = false);
            
            if (handFilter.IsOmaha)
                yield return new ReportFilterCellViewModel(Poker.IsOmaha,
                                                           x => x.ReportHandDataFilter.IsOmaha = false);
            
            // Rebuys live on the top-level filter rather than on the hand-data filter, and are
            // tested with IsRebuysRangeDefault instead of Overlaps.
            if (!filter.IsRebuysRangeDefault)
                yield return new ReportFilterCellViewModel($"{Poker.Rebuys}: {filter.RebuysRange.ToStringRounded()}",
                                                           x => x.RebuysRange = defFilter.RebuysRange);
            
            if (handFilter.WentToShowdown != null)
                yield return new ReportFilterCellViewModel($"{Poker.WentToShowdown}: {handFilter.WentToShowdown}",
                                                           x => x.ReportHandDataFilter.WentToShowdown = null);
            
            if (handFilter.SomeonePostedBlindsOutOfQueue)
                yield return new ReportFilterCellViewModel(Poker.BlindPostersOutOfQueue,
                                                           x => x.ReportHandDataFilter.SomeonePostedBlindsOutOfQueue = false);
            
            if (handFilter.WonHand)
                yield return new ReportFilterCellViewModel(Poker.WonHand,
                                                           x => x.ReportHandDataFilter.WonHand = false);
            
            if (handFilter.IsInPositionFlop) 
                yield return new ReportFilterCellViewModel(Poker.IsInPositionFlop, 
                                                           x => x.ReportHandDataFilter.IsInPositionFlop = false);
            
            if (handFilter.IsOutOfPositionFlop)
                yield return new ReportFilterCellViewModel(Poker.IsOutOfPositionOnFlop,
                                                           x => x.ReportHandDataFilter.IsOutOfPositionFlop = false);

            // Position sets are compared with != against the defaults and labelled with
            // GetDescription.
            if (handFilter.PlayerPositions != defHandFilter.PlayerPositions)
                yield return new ReportFilterCellViewModel($"{Poker.Positions}: {handFilter.PlayerPositions.GetDescription()}",
                                                           x => x.ReportHandDataFilter.PlayerPositions = defHandFilter.PlayerPositions);
            
            if (handFilter.PositionsOfFirstRaiser != defHandFilter.PositionsOfFirstRaiser)
                yield return new ReportFilterCellViewModel($"{Poker.FirstRaiserPositionLower}: {handFilter.PositionsOfFirstRaiser.GetDescription()}",
                                                           x => x.ReportHandDataFilter.PositionsOfFirstRaiser = defHandFilter.PositionsOfFirstRaiser);
            
            // Action criteria produce their own cells through the editor's ActionFilter view
            // model. It is given the action filter of the filter being summarized, which may not
            // be the one the editor currently holds.
            foreach (var fc in ReportFilter.ReportHandDataFilter.ActionFilter.ToFilterCells(handFilter.ActionFilter))
            {
                yield return fc;
            }
            
            // Tournament criteria follow the same pattern as the hand-data criteria, and their
            // clear actions write to TournamentInfoFilter.
            if (!trnyFilter.BuyIn.Overlaps(defTrnyFilter.BuyIn, 0d))
                yield return new ReportFilterCellViewModel($"{Poker.BuyIn}: {trnyFilter.BuyIn.ToStringRounded()}",
                                                           x => x.TournamentInfoFilter.BuyIn = defTrnyFilter.BuyIn);

            if (trnyFilter.Room != defTrnyFilter.Room)
                yield return new ReportFilterCellViewModel($"{Poker.Room}: {trnyFilter.Room.Value.FullName()}",
                                                           x => x.TournamentInfoFilter.Room = defTrnyFilter.Room);

            if (!trnyFilter.InitialStacksizeInBb.Overlaps(defTrnyFilter.InitialStacksizeInBb, 0d))
                yield return new ReportFilterCellViewModel($"{Poker.InitialTrnyStacksizeInBb}: {trnyFilter.InitialStacksizeInBb.ToStringRounded()}",
                                                           x => x.TournamentInfoFilter.InitialStacksizeInBb = defTrnyFilter.InitialStacksizeInBb);

            if (!trnyFilter.TotalPlayers.Overlaps(defTrnyFilter.TotalPlayers, 0d))
                yield return new ReportFilterCellViewModel($"{Poker.TotalPlayerInTrny}: {trnyFilter.TotalPlayers.ToStringRounded()}",
                                                           x => x.TournamentInfoFilter.TotalPlayers = defTrnyFilter.TotalPlayers);

            if (!trnyFilter.TableSize.Overlaps(defTrnyFilter.TableSize, 0d))
                yield return new ReportFilterCellViewModel($"{Poker.TableSize}: {trnyFilter.TableSize.ToStringRounded()}",
                                                           x => x.TournamentInfoFilter.TableSize = defTrnyFilter.TableSize);

            // A bounty requirement is reported only when true. Clearing it sets HasBounty to
            // false.
            if (trnyFilter.HasBounty)
                yield return new ReportFilterCellViewModel($"{Poker.HasBounty}",
                                                           x => x.TournamentInfoFilter.HasBounty = false);
        }
    }
}
