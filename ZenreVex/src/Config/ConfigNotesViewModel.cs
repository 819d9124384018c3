/*
 * Edits the display settings for notes: font sizes and colours for note text and dates, plus the
 * background, separator and stat-note marker colours. SetModel copies a ConfigNotes into bindable
 * properties and wraps each stored colour in its own ColorPickerViewModel. GetModel writes the
 * edited sizes and each picker's selected colour back into a ConfigNotes. Every property setter
 * except the one for AvailableFontSizes raises a change notification, so bound controls refresh
 * when SetModel replaces the values.
 */
using ZenreVex.Common;
using ZenreVex.DataView;
using System.Windows;
using System.Collections.Generic;
using System;

namespace ZenreVex.Config
{
    public class ConfigNotesViewModel : ConfigViewModelBase<ConfigNotes>
    {
        #region Properties
        private List<double> _availableFontSizes;
        public List<Double> AvailableFontSizes
        {
            get { return this._availableFontSizes; }
            set { this._availableFontSizes = value; }
        }

        private Double _notesFontSize;
        public Double NotesFontSize
        {
            get { return this._notesFontSize; }
            set
            {
                this._notesFontSize = value;
                this.RaisePropertyChanged("NotesFontSize");
            }
        }

        private ColorPickerViewModel _notesForeground;
        public ColorPickerViewModel NotesForeground
        {
            get { return this._notesForeground; }
            set
            {
                this._notesForeground = value;
                this.RaisePropertyChanged("NotesForeground");
            }
        }

        private Double _dateFontSize;
        public Double DateFontSize
        {
            get { return this._dateFontSize; }
            set
            {
                this._dateFontSize = value;
                this.RaisePropertyChanged("DateFontSize");
            }
        }

        private ColorPickerViewModel _dateForeground;
        public ColorPickerViewModel DateForeground
        {
            get { return this._dateForeground; }
            set
            {
                this._dateForeground = value;
                this.RaisePropertyChanged("DateForeground");
            }
        }


        private ColorPickerViewModel _background;
        public ColorPickerViewModel Background
        {
            get { return this._background; }
            set
            {
                this._background = value;
                this.RaisePropertyChanged("Background");
            }
        }

        private ColorPickerViewModel _separatorBrush;
        public ColorPickerViewModel SeparatorBrush
        {
            get { return this._separatorBrush; }
            set
            {
                this._separatorBrush = value;
                this.RaisePropertyChanged("SeparatorBrush");
            }
        }

        private ColorPickerViewModel _statNoteMarkerBrush;
        public ColorPickerViewModel StatNoteMarkerBrush
        {
            get { return _statNoteMarkerBrush; }
            set
            {
                _statNoteMarkerBrush = value;
                RaisePropertyChanged("StatNoteMarkerBrush");
            }
        }

        /// <summary>
        /// Preview is neither read nor written by SetModel or GetModel, so it stays outside the
        /// ConfigNotes round trip.
        /// </summary>
        private FrameworkElement _preview;
        public FrameworkElement Preview
        {
            get { return this._preview; }
            set
            {
                this._preview = value;
                this.RaisePropertyChanged("Preview");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Forwards the model, the setModel flag and the parent unchanged to ConfigViewModelBase
        /// and adds no construction logic of its own.
        /// </summary>
        public ConfigNotesViewModel(ConfigNotes model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        /// <summary>
        /// Each assignment goes through a property setter, so each one raises PropertyChanged. The
        /// colour pickers are new instances on every call, so any selection held by the previous
        /// pickers is discarded. Font sizes are copied as plain doubles.
        /// </summary>
        public override void SetModel(ConfigNotes model)
        {
            this.NotesForeground = new ColorPickerViewModel(model.NotesForeground);
            this.NotesFontSize = model.NotesFontSize;

            this.DateFontSize = model.DateFontSize;
            this.DateForeground = new ColorPickerViewModel(model.DateForeground);
            this.Background = new ColorPickerViewModel(model.Background);

            this.SeparatorBrush = new ColorPickerViewModel(model.SeparatorBrush);
            this.StatNoteMarkerBrush = new ColorPickerViewModel(model.StatNoteMarkerBrush);
        }

        /// <summary>
        /// Writes into the instance passed in and returns that same instance, so the caller can
        /// update an existing ConfigNotes in place. SetModel must have run first, because each
        /// colour comes from a picker's SelectedColor and a picker left null would throw a
        /// NullReferenceException here.
        /// </summary>
        public override ConfigNotes GetModel(ConfigNotes model)
        {
            model.NotesFontSize = this.NotesFontSize;
            model.DateFontSize = this.DateFontSize;
            model.DateForeground = this.DateForeground.SelectedColor;
            model.Background = this.Background.SelectedColor;
            model.SeparatorBrush = this.SeparatorBrush.SelectedColor;
            model.NotesForeground = this.NotesForeground.SelectedColor;

            model.StatNoteMarkerBrush = StatNoteMarkerBrush.SelectedColor;

            return model;
        }

        #endregion
    }
}
