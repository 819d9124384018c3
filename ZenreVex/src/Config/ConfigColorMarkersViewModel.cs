using System.Collections.ObjectModel;
using System.Linq;
using Common;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    /// <summary>
    /// The colour markers players can be given; removing one from the list removes it from the
    /// settings on save.
    /// </summary>
    public class ConfigColorMarkersViewModel : ConfigViewModelBase<ConfigColorMarkers>
    {
        private ObservableCollection<ColorMarker> _colorMarkers;

        public ConfigColorMarkersViewModel(ConfigColorMarkers model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        public override void SetModel(ConfigColorMarkers model)
        {
            ColorMarkers = model.ColorMarkers.ToObservableCollection();
        }

        public override ConfigColorMarkers GetModel(ConfigColorMarkers model)
        {
            model.ColorMarkers = ColorMarkers.ToList();
            return model;
        }

        public ObservableCollection<ColorMarker> ColorMarkers { get => _colorMarkers; set { _colorMarkers = value; RaisePropertyChanged(); } }
    }
}
