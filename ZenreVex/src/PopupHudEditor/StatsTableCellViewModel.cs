/*
 * Holds the editing state of one stats-table cell in the popup HUD editor: grid position, spans,
 * padding, border, background and a content view model. SetModel builds this state from a
 * StatsTableCell, and GetModel writes it back into one. Most mutating methods first push an
 * UndoRedoOperation onto the shared UndoRedoManager that calls the same method with the old value,
 * and only then change the property. The alignment dialog and display options view models are
 * created lazily on first access, seeded from Model and wired to handlers that record undo or
 * raise DisplayOptionsChanged. Drag-and-drop handlers highlight this cell alone and replace its
 * content or copy another cell's model into it.
 */
using System;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Receives filters, badges, expression stats and other cells by drag-and-drop, and can itself
    /// be dragged when it is not empty.
    /// </summary>
    public class StatsTableCellViewModel : ViewModelBase<StatsTableCell>, IFocusable<StatsTableCellViewModel>,
        IDropReceiver<Filter>, IDropReceiver<Badge>, IDropReceiver<ExpressionStat>,
        IHasDisplayOptionsViewModel, ISelectable<StatsTableCellViewModel>, IDragSource,
        IDropReceiver<StatsTableCellViewModel>, IHasIsDisplayOptionsHidden
    {
        #region Fields

        /// <summary>
        /// Shared with every content, background and border view model this cell creates, so their
        /// edits land on the same undo stack.
        /// </summary>
        [CompareIgnore]
        public UndoRedoManager UndoRedoManager;
        public event Action<StatsTableCellViewModel> GotFocus;
        public event Action<StatsTableCellViewModel> LostFocus;
        public event Action<StatsTableCellViewModel> Unselected;
        public event Action<StatsTableCellViewModel> Selected;
        public event Action<StatsTableCellViewModel> DisplayOptionsChanged;
        public event Action<StatsTableCellViewModel> IsHighLightedChanged;

        /// <summary>
        /// Minimum content width per spanned column; UpdateMinWidth adds horizontal padding to this
        /// times ColumnSpan.
        /// </summary>
        public const double MinContentWidth = 25;
        /// <summary>
        /// Minimum content height per spanned row, combined with vertical padding in
        /// UpdateMinHeight.
        /// </summary>
        public const double MinContentHeight = 19;

        public bool IsHightlightedUntilMouseLeave;

        private int column;
        private int row;
        private int columnSpan;
        private int rowSpan;
        private bool isFocused;
        private bool isSelected;
        private bool hasKeyboardFocus;
        private ViewModelBase content;
        private double minWidth;
        private double minHeight;
        private StatsTableViewModel parentTable;
        private System.Windows.Thickness padding;
        private System.Windows.Thickness selectionBorderThickness;
        private AlignmentDialogViewModel alignmentDialog;
        private DisplayOptionsViewModel displayOptions;
        private bool isDisplayOptionsHidden;
        private bool isDisplayOptionsMarkerShown;
        private double actualWidth;
        private double actualHeight;
        private bool isHighLighted;
        private TemplatableViewModel<CellBackground, CellBackgroundViewModel> background;
        private TemplatableViewModel<BorderOptions, BorderOptionsViewModel> border;
        private Thickness borderThickness;

        #endregion

        #region Methods

        /// <summary>
        /// Used for cells loaded from a model: no default font is applied, and the undo manager is
        /// read from parentTable, so parentTable must not be null.
        /// </summary>
        public StatsTableCellViewModel(StatsTableCell model, StatsTableViewModel parentTable)
            : this(parentTable, model, parentTable.UndoRedoManager, false)
        {
        }

        /// <param name="applyDefaultFont">True for a cell the user adds: text without a font of its
        /// own takes the default font as its own.</param>
        public StatsTableCellViewModel(StatsTableViewModel parentTable, StatsTableCell model, UndoRedoManager undoRedoManager, bool applyDefaultFont = true)
            : base(model, false, parentTable)
        {
            // Must be assigned before SetModel, because SetModel passes UndoRedoManager to the
            // background, border and content view models it builds.
            UndoRedoManager = undoRedoManager;
            ParentTable = parentTable;
            SetModel(model);
            // Replaces the content view model that SetModel built with one that takes the default
            // font. Cash win-rate text and text that already has font options are left as they
            // are. Content is assigned directly here, so no undo entry is pushed.
            if (applyDefaultFont && model.Content is TextCellContent text && !(text is CashWinRateCellContent) && text.FontOptions == null)
                Content = new TextCellContentViewModel(text, undoRedoManager, this, true);
        }

        /// <summary>
        /// Also serves as the undo target of SetModelUndoable. The spans are set before Padding, so
        /// their setters compute the minimum size with the old padding, and the Padding setter then
        /// recomputes it with the new padding.
        /// </summary>
        public override void SetModel(StatsTableCell model)
        {
            Column = model.Column;
            Row = model.Row;
            ColumnSpan = model.ColumnSpan;
            RowSpan = model.RowSpan;
            try
            {
                // A null or invalid background falls back to CellBackground.Default wrapped in a
                // Templatable.
                Background = new TemplatableViewModel<CellBackground, CellBackgroundViewModel>(
                    model.Background != null && model.Background.IsValid() ? model.Background : new Templatable<CellBackground>(CellBackground.Default),
                    x => new CellBackgroundViewModel(x), UndoRedoManager);
            }
            catch (InvalidOperationException)
            {
                // An InvalidOperationException while building the view model also falls back to
                // the default background.
                Background = new TemplatableViewModel<CellBackground, CellBackgroundViewModel>(
                    new Templatable<CellBackground>(CellBackground.Default),
                    x => new CellBackgroundViewModel(x), UndoRedoManager);
            }
            try
            {
                // A null or invalid border falls back to a new BorderOptions, and an
                // InvalidOperationException falls back the same way.
                Border = new TemplatableViewModel<BorderOptions, BorderOptionsViewModel>(
                    model.Border != null && model.Border.IsValid() ? model.Border : new Templatable<BorderOptions>(new BorderOptions()),
                    x => new BorderOptionsViewModel(x), UndoRedoManager);
            }
            catch (InvalidOperationException)
            {
                Border = new TemplatableViewModel<BorderOptions, BorderOptionsViewModel>(
                    new Templatable<BorderOptions>(new BorderOptions()),
                    x => new BorderOptionsViewModel(x), UndoRedoManager);
            }
            BorderThickness = model.BorderThickness.ToThickness();
            Padding = model.Padding.ToThickness();
            // A null content model becomes an empty TextCellContent, so the factory always
            // receives a model to build from.
            Content = EditorFactory.GetViewModel(model.Content ?? new TextCellContent(), UndoRedoManager, this);
            IsDisplayOptionsHidden = model.IsDisplayOptionsHidden;
        }

        /// <summary>
        /// Fills the given model in place and returns the same instance.
        /// </summary>
        public override StatsTableCell GetModel(StatsTableCell model)
        {
            model.Background = Background.GetModelOrNull();
            model.Border = Border.GetModelOrNull();
            model.BorderThickness = BorderThickness.ToSerializableThickness();
            model.Padding = Padding.ToSerializableThickness();
            model.Content = Content.GetModelBase() as ProtoObject;
            // Alignment is written only if the alignment dialog was ever created; otherwise the
            // model keeps whatever alignment it already held.
            if (alignmentDialog != null)
            {
                model.VerticalAlignment = alignmentDialog.GetVerticalAlignment();
                model.HorizontalAlignment = alignmentDialog.GetHorizontalAlignment();
            }
            // Uses the display options view model if it exists, otherwise the display options of
            // the model this cell was built from.
            model.DisplayOptions = displayOptions?.GetModel() ?? Model.DisplayOptions;

            // When the opportunities range is not zero-to-infinity, the filter id was not set
            // manually, and the content carries a filter, the opportunities filter follows the
            // content's FilterId.
            if (model.DisplayOptions != null && !model.DisplayOptions.Opportunities.IsZeroToInf
                && !model.DisplayOptions.IsOpportunityFilterIdSetManually && model.Content is IFilterContainer)
            {
                model.DisplayOptions.OpportuniesFilterId = ((IFilterContainer)model.Content).FilterId;
            }

            // Default display options are stored as null.
            if (model.DisplayOptions != null && model.DisplayOptions.IsDefault())
            {
                model.DisplayOptions = null;
            }

            // Display options are also dropped whenever the content reports itself as default,
            // whatever their values.
            if (model.Content is IHasIsDefault && ((IHasIsDefault)model.Content).IsDefault())
            {
                model.DisplayOptions = null;
            }
            model.Column = Column;
            model.Row = Row;
            model.RowSpan = RowSpan;
            model.ColumnSpan = ColumnSpan;
            return model;
        }

        /// <summary>
        /// Builds the dialog from the model's stored alignment. The preview handler records undo
        /// before a change and the change handler applies the new alignment to the content.
        /// </summary>
        private void AlignmentDialogInit()
        {
            if (alignmentDialog == null)
            {
                alignmentDialog = new AlignmentDialogViewModel(Model.VerticalAlignment, Model.HorizontalAlignment);
            }
            // These handlers are attached only here, and the AlignmentDialog getter calls this
            // only while the field is null.
            alignmentDialog.PreviewAlignmentChanged += ElignmentDialog_PreviewAlignmentChanged;
            alignmentDialog.AlignmentChanged += AlignmentDialogAlignmentChanged;
        }

        /// <summary>
        /// A null model DisplayOptions gives a fresh DisplayOptions instance.
        /// </summary>
        private void DispalyOptionsInit()
        {
            if (displayOptions == null)
            {
                displayOptions = new DisplayOptionsViewModel(Model.DisplayOptions ?? new ZenreVex.Model.DisplayOptions());
            }
            // Changed is subscribed to two handlers. Both raise DisplayOptionsChanged and
            // recompute the marker, so one change can raise the event twice. The preview handler
            // skips changes made while the view model is setting its model.
            displayOptions.Changed += displayOptions_PreviewChanged;
            displayOptions.ModelUpdated += displayOptions_ModelUpdated;
            displayOptions.Changed += DisplayOptions_Changed;
        }

        public int Column
        {
            get { return column; }
            set
            {
                column = value;
                RaisePropertyChanged("Column");
            }
        }

        public int Row
        {
            get { return row; }
            set
            {
                row = value;
                RaisePropertyChanged("Row");
            }
        }

        /// <summary>
        /// Changing the span recomputes MinWidth from the current padding.
        /// </summary>
        public int ColumnSpan
        {
            get { return columnSpan; }

            set
            {
                columnSpan = value;
                UpdateMinWidth();
                RaisePropertyChanged("ColumnSpan");
            }
        }

        /// <summary>
        /// Changing the span recomputes MinHeight from the current padding.
        /// </summary>
        public int RowSpan
        {
            get { return rowSpan; }

            set
            {
                rowSpan = value;
                UpdateMinHeight();
                RaisePropertyChanged("RowSpan");
            }
        }

        /// <summary>Indicates that cell is cursored</summary>
        public bool IsFocused
        {
            get { return isFocused; }
            set
            {
                // The early return keeps repeated assignments from raising focus events or
                // resetting the selection border.
                if (isFocused == value)
                {
                    return;
                }

                isFocused = value;

                RaisePropertyChanged("IsFocused");

                // Reading DisplayOptions here creates the display options view model if it does
                // not exist yet. The marker is shown only when those options differ from the
                // defaults.
                if (value)
                {
                    GotFocus?.Invoke(this);
                    SelectionBorderThickness = new Thickness(1);

                    if (!DisplayOptions.GetModel().IsDefault())
                    {
                        IsDisplayOptionsMarkerShown = true;
                    }
                }
                else
                {
                    // Keyboard focus is cleared before LostFocus is raised, so handlers already
                    // see HasKeyboardFocus as false.
                    HasKeyboardFocus = false;
                    LostFocus?.Invoke(this);

                    IsDisplayOptionsMarkerShown = false;
                    SelectionBorderThickness = new Thickness(0);
                }
            }
        }

        /// <summary>
        /// Indicates that cell is selected for some reason
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected == value)
                {
                    return;
                }

                isSelected = value;

                // On selection the nearest EditorViewModel ancestor in the view model tree, if
                // there is one, is told about this cell.
                if (isSelected)
                {
                    Selected?.Invoke(this);
                    var editor = ViewModelTreeHelper.FindParent<EditorViewModel>(this);
                    if (editor != null)
                    {
                        editor.OnItemInWorkingAreaSelected(this);
                    }
                }
                else
                {
                    Unselected?.Invoke(this);
                }

                // The marker stays visible while the cell is still focused.
                if (!isSelected && !isFocused)
                {
                    IsDisplayOptionsMarkerShown = false;
                }

                // Unlike IsFocused, the property change is raised after the Selected or Unselected
                // event.
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Indicates that cell recived a focus using using Tab key
        /// </summary>
        public bool HasKeyboardFocus
        {
            get { return hasKeyboardFocus; }

            set
            {
                if (hasKeyboardFocus != value)
                {
                    hasKeyboardFocus = value;
                    RaisePropertyChanged("HasKeyboardFocus");
                }
            }
        }

        /// <summary>
        /// Selects the cell through the IsSelected setter, so an already selected cell raises
        /// nothing.
        /// </summary>
        public void Select()
        {
            IsSelected = true;
        }

        public ViewModelBase Content
        {
            get { return content; }

            set
            {
                // Parent is reassigned and PropertyChanged is raised even when the same instance
                // is set again. Null clears the content.
                if (content != value)
                {
                    content = value;
                }
                if (value != null)
                    value.Parent = this;
                RaisePropertyChanged("Content");
            }
        }

        /// <summary>
        /// Recomputed by UpdateMinWidth and UpdateMinSize whenever ColumnSpan or Padding changes.
        /// </summary>
        public double MinWidth
        {
            get { return minWidth; }
            set
            {
                minWidth = value;
                RaisePropertyChanged("MinWidth");
            }
        }

        public double MinHeight
        {
            get { return minHeight; }
            set
            {
                minHeight = value;
                RaisePropertyChanged("MinHeight");
            }
        }

        public StatsTableViewModel ParentTable
        {
            get { return parentTable; }
            set
            {
                parentTable = value;
                RaisePropertyChanged("ParentTable");
            }
        }

        public System.Windows.Thickness Padding
        {
            get { return padding; }

            // Any padding change recomputes both minimum dimensions.
            set
            {
                padding = value;
                UpdateMinSize();
                RaisePropertyChanged("Padding");
            }
        }

        public System.Windows.Thickness SelectionBorderThickness
        {
            get { return selectionBorderThickness; }

            set
            {
                selectionBorderThickness = value;
                RaisePropertyChanged("SelectionBorderThickness");
            }
        }

        public AlignmentDialogViewModel AlignmentDialog
        {
            // Created on first read from the model's alignment, with its handlers attached.
            get
            {
                if (alignmentDialog == null)
                    AlignmentDialogInit();
                return alignmentDialog;
            }
            set
            {
                alignmentDialog = value;
                RaisePropertyChanged("AlignmentDialog");
            }
        }

        public DisplayOptionsViewModel DisplayOptions
        {
            // Created on first read from the model's display options, with its handlers attached.
            get
            {
                if (displayOptions == null)
                    DispalyOptionsInit();
                return displayOptions;
            }
            set
            {
                displayOptions = value;
                RaisePropertyChanged("DisplayOptions");
            }
        }

        public bool IsDisplayOptionsHidden
        {
            get { return isDisplayOptionsHidden; }
            set
            {
                isDisplayOptionsHidden = value;
                RaisePropertyChanged("IsDisplayOptionsHidden");
            }
        }

        public bool IsDisplayOptionsMarkerShown
        {
            get { return isDisplayOptionsMarkerShown; }
            set
            {
                isDisplayOptionsMarkerShown = value;
                RaisePropertyChanged("IsDisplayOptionsMarkerShown");
            }
        }

        /// <summary>
        /// Layout size, set from the parent table's column widths by SetActualSizeToDefault.
        /// </summary>
        [UndoRedoTestIgnore]
        public double ActualWidth
        {
            get { return actualWidth; }
            set
            {
                actualWidth = value;
                RaisePropertyChanged("ActualWidth");
            }
        }

        [UndoRedoTestIgnore]
        public double ActualHeight
        {
            get { return actualHeight; }
            set
            {
                actualHeight = value;
                RaisePropertyChanged("ActualHeight");
            }
        }

        public bool IsHighLighted
        {
            get { return isHighLighted; }
            set
            {
                // PropertyChanged and IsHighLightedChanged are raised only on a real change.
                if (isHighLighted != value)
                {
                    isHighLighted = value;
                    RaisePropertyChanged("IsHighLighted");
                    IsHighLightedChanged?.Invoke(this);
                }
            }
        }

        public TemplatableViewModel<CellBackground, CellBackgroundViewModel> Background
        {
            get { return background; }
            set
            {
                background = value;
                RaisePropertyChanged("Background");
            }
        }

        public TemplatableViewModel<BorderOptions, BorderOptionsViewModel> Border
        {
            get { return border; }
            set
            {
                border = value;
                RaisePropertyChanged("Border");
            }
        }

        public Thickness BorderThickness
        {
            get { return borderThickness; }
            set
            {
                borderThickness = value;
                RaisePropertyChanged("BorderThickness");
            }
        }

        private void UpdateMinHeight()
        {
            // Example: RowSpan 2 and padding of 2 at the top and bottom give 19 * 2 + 2 + 2 = 42.
            MinHeight = MinContentHeight * RowSpan + padding.Top + padding.Bottom;
        }

        private void UpdateMinWidth()
        {
            // Example: ColumnSpan 2 and padding of 3 on the left and right give 25 * 2 + 3 + 3 =
            // 56.
            MinWidth = MinContentWidth * ColumnSpan + padding.Left + padding.Right;
        }

        /// <summary>
        /// Recomputes both dimensions, because a padding change can affect either axis.
        /// </summary>
        private void UpdateMinSize()
        {
            MinWidth = MinContentWidth * ColumnSpan + padding.Left + padding.Right;
            MinHeight = MinContentHeight * RowSpan + padding.Top + padding.Bottom;
        }

        /// <summary>
        /// Runs before the dialog applies a new alignment, so the undo entry holds the selection
        /// from before the change.
        /// </summary>
        private void ElignmentDialog_PreviewAlignmentChanged(object sender, EventArgs e)
        {
            SaveAlignmentForUndo();
        }

        private void SaveAlignmentForUndo()
        {
            // The selections are copied into locals so the undo lambda restores these values, not
            // whatever the dialog shows when undo runs.
            var verticalAlignBuf = AlignmentDialog.SelectedVerticalAlignment;
            var horizontalAlignBuf = AlignmentDialog.SelectedHorizontalAlignment;
            UndoRedoManager.Push(new UndoRedoOperation<StatsTableCellViewModel>(x => x.AlignmentDialog.SetAlignment(verticalAlignBuf, horizontalAlignBuf)), this);
        }

        private void AlignmentDialogAlignmentChanged(object sender, EventArgs e)
        {
            // Applies the dialog's result to the content through SetAlignment, which pushes its
            // own undo entry. The horizontal value comes first, matching SetAlignment's parameter
            // order.
            SetAlignment(alignmentDialog.GetHorizontalAlignment(), alignmentDialog.GetVerticalAlignment());
        }

        /// <summary>
        /// For an area larger than one cell, compares rectangles built from the grid coordinates.
        /// For a single cell, checks that the point falls within this cell's inclusive column and
        /// row ranges.
        /// </summary>
        public bool Intersects(int column, int row, int columnSpan = 1, int rowSpan = 1)
        {
            if (columnSpan != 1 || rowSpan != 1)
            {
                var cellRectangle = new Rect(column, row, columnSpan, rowSpan);
                var currentCellRectangle = new Rect(this.Column, this.Row, this.ColumnSpan, this.RowSpan);
                return cellRectangle.OverlayedBy(currentCellRectangle);
            }
            // Example: a cell at column 2 with span 3 covers columns 2 to 4, so column 5 fails
            // because 5 > 2 + 3 - 1.
            if (this.Column > column || column > this.Column + this.ColumnSpan - 1
                || this.Row > row || row > this.Row + this.RowSpan - 1)
            {
                return false;
            }
            return true;
        }

        public void IncrementColumnSpan(int delta)
        {
            // The undo entry applies the negated delta, and that call pushes its own opposite
            // entry when it runs.
            UndoRedoManager.Push(new UndoRedoOperation<StatsTableCellViewModel>(x => x.IncrementColumnSpan(-delta)), this);
            ColumnSpan += delta;
        }

        public void IncrementRowSpan(int delta)
        {
            UndoRedoManager.Push(new UndoRedoOperation<StatsTableCellViewModel>(x => x.IncrementRowSpan(-delta)), this);
            RowSpan += delta;
        }

        /// <summary>
        /// Only the cell's top-left corner is tested, inclusive at both ends. Example: a cell at
        /// (3,1) lies in (0,0)-(3,2) even if its span reaches past column 3.
        /// </summary>
        public bool IsInRectangle(int minColumn, int minRow, int maxColumn, int maxRow)
        {
            return Column >= minColumn && Row >= minRow
                && Column <= maxColumn && Row <= maxRow;
        }

        public void SetColumnSpan(int columnSpan)
        {
            // Reads the backing field so the undo entry restores the span held before this call.
            var buf = this.columnSpan;
            UndoRedoManager.Push(new UndoRedoOperation<StatsTableCellViewModel>(x => x.SetColumnSpan(buf)), this);
            ColumnSpan = columnSpan;
        }

        public void SetRownSpan(int rowSpan)
        {
            var buf = this.rowSpan;
            UndoRedoManager.Push(new UndoRedoOperation<StatsTableCellViewModel>(x => x.SetRownSpan(buf)), this);
            RowSpan = rowSpan;
        }

        /// <summary>
        /// Only text content counts as blank content; any other content type is non-empty even if
        /// it displays nothing.
        /// </summary>
        public bool IsEmpty()
        {
            return Content == null || (Content is TextCellContentViewModel &&
                                        string.IsNullOrWhiteSpace((Content as TextCellContentViewModel).Text));
        }

        /// <summary>
        /// Font options and background are copied with CloneByProto, so the style shares no
        /// instances with this cell. Alignment comes from the dialog if it exists, else from the
        /// model.
        /// </summary>
        public CellStyle GetStyle()
        {
            var style = new CellStyle();
            if (Content is IHasTemplatableFontOptionsViewModel)
            {
                style.FontOptions = (Content as IHasTemplatableFontOptionsViewModel).FontOptions.GetModel()
                    .CloneByProto();
            }
            style.VerticalAlignment = alignmentDialog?.GetVerticalAlignment() ?? Model.VerticalAlignment;
            style.HorizontalAlignment = alignmentDialog?.GetHorizontalAlignment() ?? Model.HorizontalAlignment;
            style.Background = Background.GetModel().CloneByProto();
            return style;
        }

        public bool HasStyle()
        {
            return Content is IHasFontOptionsViewModel || Content is IHasAlignment;
        }

        /// <summary>
        /// The current style is captured first, so undo reapplies it through this same method. Font
        /// options are applied only when the style has them and the content supports templatable
        /// fonts. Alignment and background are always applied, and reading AlignmentDialog may
        /// create the dialog.
        /// </summary>
        public void ApplyStyle(CellStyle style)
        {
            var styleBuf = GetStyle();
            UndoRedoManager.Push(new UndoRedoOperation<StatsTableCellViewModel>(x => x.ApplyStyle(styleBuf)), this);
            if (style.FontOptions != null && Content is IHasTemplatableFontOptionsViewModel)
            {
                Content.Cast<IHasTemplatableFontOptionsViewModel>().FontOptions.SetModel(style.FontOptions);
            }
            AlignmentDialog.SetAlignment(style.VerticalAlignment, style.HorizontalAlignment);
            Background.SetModel(style.Background);
        }

        /// <summary>
        /// Undoable like SetContent; the new text takes the default font.
        /// </summary>
        public void SetTextContent(string text)
        {
            SetContent(new TextCellContentViewModel(new TextCellContent(text), UndoRedoManager, this, applyDefaultFont: true));
        }

        public void SetContent(ViewModelBase content)
        {
            // Undo restores the same content instance that was replaced, not a copy.
            var contentBuf = Content;
            UndoRedoManager.Push(new UndoRedoOperation<StatsTableCellViewModel>(x => x.SetContent(contentBuf)), this);
            Content = content;
            // Parent is set directly on the argument, so the argument must not be null.
            content.Parent = this;
        }

        /// <summary>
        /// Content without IHasAlignment is left unchanged and nothing is pushed for undo.
        /// </summary>
        public void SetAlignment(System.Windows.HorizontalAlignment horizontal, System.Windows.VerticalAlignment vertical)
        {
            if (Content is IHasAlignment)
            {
                var aligneable = Content.Cast<IHasAlignment>();
                var horizontalBuf = aligneable.HorizontalAlignment;
                var verticalBuf = aligneable.VerticalAlignment;
                UndoRedoManager.Push(new UndoRedoOperation<StatsTableCellViewModel>(x => x.SetAlignment(horizontalBuf, verticalBuf)), this, "Cell.SetAlignment");
                aligneable.HorizontalAlignment = horizontal;
                aligneable.VerticalAlignment = vertical;
            }
        }

        public void SetActualSizeToDefault()
        {
            // The size covers all spanned columns and rows of the parent table but never drops
            // below the minimum size.
            ActualWidth = Math.Max(MinWidth, ParentTable.GetColumnsActualWidth(Column, ColumnSpan));
            ActualHeight = Math.Max(MinHeight, ParentTable.GetRowsActualHeight(Row, RowSpan));
        }

        /// <summary>
        /// Example: a cell at X = 100, Y = 40 whose first column is 30 wide and first row 20 high
        /// gives Rect(-100, -40, 30, 20).
        /// </summary>
        public Rect GetMinResizingContainerBounds()
        {
            var bounds = ParentTable.GetCellBounds(this);
            return new Rect(
                -bounds.X,
                -bounds.Y,
                ParentTable.GetColumnActualWidth(Column),
                ParentTable.GetRowActualHeight(Row));
        }

        /// <summary>
        /// Example: a cell 90 wide and 40 high at (100, 40), whose last column is 30 and last row
        /// 20, in a 300 by 200 table gives Rect(60, 20, 200, 160).
        /// </summary>
        public Rect GetMaxResizingContainerBounds()
        {
            Rect bounds = ParentTable.GetCellBounds(this);
            return new Rect(
                bounds.Width - ParentTable.GetColumnActualWidth(Column + ColumnSpan - 1),
                bounds.Height - ParentTable.GetRowActualHeight(Row + RowSpan - 1),
                ParentTable.ActualWidth - bounds.X,
                ParentTable.ActualHeight - bounds.Y);
        }

        /// <summary>
        /// The Padding setter also recomputes the minimum size.
        /// </summary>
        public void SetPadding(Thickness padding)
        {
            var paddingBuf = Padding;
            UndoRedoManager.Push(new UndoRedoOperation<StatsTableCellViewModel>(x => x.SetPadding(paddingBuf)), this, "SetCellPadding");
            Padding = padding;
        }

        public override string ToString()
        {
            return $"{Column},{Row} : {(Content != null ? Content.ToString() : "null")}";
        }

        /// <summary>
        /// An empty cell offers no drag data, so it cannot be dragged.
        /// </summary>
        public object GetDragData()
        {
            if (!IsEmpty())
            {
                return this;
            }
            return null;
        }

        public void SetBorder(Thickness borderThicknes, BorderOptions customBorderOptions, Template<BorderOptions> template)
        {
            // Both undo pushes happen inside one UndoTransaction scope on the same manager, which
            // ends when the using block is left.
            using (new UndoTransaction(UndoRedoManager))
            {
                SetBorderThickness(borderThicknes);
                Border.SetValuesUndoable(customBorderOptions, template);
            }
        }

        public void SetBorderThickness(Thickness borderThickness)
        {
            var borderThicknessBuf = BorderThickness;
            UndoRedoManager.Push(new UndoRedoOperation<StatsTableCellViewModel>(x => x.SetBorderThickness(borderThicknessBuf)), this);
            BorderThickness = borderThickness;
        }

        /// <summary>
        /// Builds a thickness from which sides currently have a positive width, scaled by the edge
        /// value. No undo entry is pushed.
        /// </summary>
        public void UpdateBorder(BorderOptions borderOptions)
        {
            BorderThickness = ThicknessHelper.Create(BorderThickness.Left > 0, BorderThickness.Top > 0,
                BorderThickness.Right > 0, BorderThickness.Bottom > 0).Multiply(borderOptions.EdgeValue);
        }

        public bool ContainsMultiEntity()
        {
            return Content is IMultiEntityContainer;
        }

        /// <summary>
        /// Returns 0 when the content is not a filter container.
        /// </summary>
        public int GetFilterId()
        {
            if (Content is IMultiEntityContainer<Filter>)
            {
                return Content.Cast<IMultiEntityContainer<Filter>>().EntityId;
            }
            return 0;
        }

        private void SetModelUndoable(StatsTableCell model)
        {
            // The snapshot is a proto clone, so later edits to this cell cannot change it. Undo
            // calls SetModel directly and pushes nothing more.
            var modelBuf = GetModel().CloneByProto();
            UndoRedoManager.Push(new UndoRedoOperation<StatsTableCellViewModel>(x => x.SetModel(modelBuf)), this, "StatsTableCell.SetModelUndoable");
            SetModel(model);
        }

        public bool IsWide()
        {
            return ColumnSpan > 1 || RowSpan > 1;
        }

        /// <summary>
        /// Filters, badges and expression stats are always accepted.
        /// </summary>
        public bool OnDragOver(Filter filter)
        {
            return OnMultiEntityDragOver(filter);
        }

        public bool OnDragOver(Badge badge)
        {
            return OnMultiEntityDragOver(badge);
        }

        public bool OnDragOver(ExpressionStat expressionStat)
        {
            return OnMultiEntityDragOver(expressionStat);
        }

        public bool OnDragOver(StatsTableCellViewModel cell)
        {
            // Clears every other highlight in the table before highlighting this cell, so only one
            // cell is highlighted at a time.
            if (IsHighLighted != true)
            {
                ParentTable.UnhighlightAllCells();
                IsHighLighted = true;
            }
            if (cell == this)
            {
                return false;
            }
            // A cell is refused as a drop onto itself and onto cells of a different span. Example:
            // a 2x1 cell cannot drop onto a 1x1 cell.
            return cell.ColumnSpan == ColumnSpan && cell.RowSpan == RowSpan;
        }

        /// <summary>
        /// Always accepts the entity.
        /// </summary>
        public bool OnMultiEntityDragOver(MultiEntity entity)
        {
            if (!IsHighLighted)
            {
                ParentTable.UnhighlightAllCells();
            }
            IsHighLighted = true;
            return true;
        }

        public void Receive(Badge badge)
        {
            IsHighLighted = false;
            // The badge content view model is not given the undo manager, but the replacement
            // itself is undoable through SetContent.
            SetContent(new BadgeCellContentViewModel(new BadgeCellContent(badge), true, this));
        }

        public void Receive(ExpressionStat expressionStat)
        {
            IsHighLighted = false;
            SetContent(new ExpressionStatCellContentViewModel(new StatCellContent<ExpressionStat>(expressionStat), UndoRedoManager, this));
        }

        public void Receive(Filter filter)
        {
            IsHighLighted = false;
            SetContent(new FilterCellContentViewModel(new StatCellContent<Filter>(filter), UndoRedoManager, this));
        }

        public void Receive(StatsTableCellViewModel cell)
        {
            IsHighLighted = false;
            // Copies the dragged cell's full model but keeps this cell's position. The spans match
            // because OnDragOver accepts only cells of equal span. The source cell is left
            // unchanged.
            var model = cell.GetModel().CloneByProto();
            model.Column = Column;
            model.Row = Row;
            SetModelUndoable(model);
        }

        private void displayOptions_PreviewChanged()
        {
            // Changes made while the display options view model is setting its model are ignored
            // here. Otherwise the marker is shown only for a focused cell with non-default
            // options.
            if (!displayOptions.IsSettingModel)
            {
                DisplayOptionsChanged?.Invoke(this);
                IsDisplayOptionsMarkerShown = !displayOptions.GetModel().IsDefault() && IsFocused;
            }
        }

        private void displayOptions_ModelUpdated()
        {
            DisplayOptionsChanged?.Invoke(this);
            // A model update always raises the event and recomputes the marker.
            IsDisplayOptionsMarkerShown = !displayOptions.GetModel().IsDefault() && IsFocused;
        }

        private void DisplayOptions_Changed()
        {
            DisplayOptionsChanged?.Invoke(this);
            // The marker also shows when this cell is the only selected cell in the table, not
            // only when it is focused.
            IsDisplayOptionsMarkerShown = !displayOptions.GetModel().IsDefault() && (IsFocused || 
                IsSelected && ParentTable.SelectedCells.Count == 1);
        }

        #endregion
    }
}
