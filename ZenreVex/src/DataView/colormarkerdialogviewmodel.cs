/*
 * Backs a dialog for choosing a player's color marker. It reads the player's current marker from
 * the provider and the configured list of choices. Each new selection is announced through
 * ColorMarkerChanged. The choice is written back to the provider only when the parent window
 * closes.
 */
using System;
using System.Collections.Generic;
using Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public class ColorMarkerDialogViewModel : ObservableObject, IParentWindowClosingObserver
    {
        private NicknameRoom _player;

        public NicknameRoom Player
        {
            get { return _player; }
            set { _player = value; }
        }

        private GameTypeOption _gameType;

        public GameTypeOption GameType
        {
            get { return _gameType; }
            set { _gameType = value; }
        }

        public event Action<ColorMarker> ColorMarkerChanged;

        private IColorMarkersProvider _provider;
        private ColorMarker _oldColorMarker;

        public ColorMarkerDialogViewModel(NicknameRoom player, GameTypeOption gameType, IColorMarkersProvider provider)
        {
            _player = player;
            _gameType = gameType;
            _provider = provider;
            _availableColorMarkers = ConfigColorMarkers.I.ColorMarkers;
            // The marker held at opening is kept so that closing can tell whether the choice
            // differs; null here means the player had no marker.
            _oldColorMarker = provider.GetMarker(player);
            _colorMarker = _oldColorMarker;
            // Listening to its own PropertyChanged lets the ColorMarker setter, through
            // RaisePropertyChanged, also raise ColorMarkerChanged for outside listeners.
            PropertyChanged += _colorMarker_PropertyChanged;
        }

        private ColorMarker _colorMarker;

        public ColorMarker ColorMarker
        {
            get { return _colorMarker; }
            set
            {
                _colorMarker = value; 
                RaisePropertyChanged(nameof(ColorMarker));
            }
        }

        private List<ColorMarker> _availableColorMarkers;
        
        public List<ColorMarker> AvailableColorMarkers
        {
            get { return _availableColorMarkers; }
            set { _availableColorMarkers = value; }
        }

        public void OnParentWindowClosing()
        {
            // Saves only a real change: a marker whose Id differs from the opening one, or a first
            // marker where none was set; picking the same marker again or ending on null writes
            // nothing.
            if (_oldColorMarker != null && ColorMarker != null && !_oldColorMarker.Id.Equals(ColorMarker.Id))
            {
                _provider.SetMarker(Player, ColorMarker);
            }

            if (_oldColorMarker == null && ColorMarker != null)
            {
                _provider.SetMarker(Player, ColorMarker);
            }
        }

        private void _colorMarker_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ColorMarker")
            {
                ColorMarkerChanged?.Invoke(ColorMarker);
            }
        }
    }
}
