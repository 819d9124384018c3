/*
 * A view model for one stat page item. It converts a StatPageItem to and from the editable bounds,
 * display options, border and content view models. Setting IsSelected fires the Selected or
 * Unselected handlers and tells the nearest EditorViewModel about the content. A resize or move
 * runs OnDragStarted, then one or more OnDragDelta calls, then OnDragCompleted. Each accepted
 * delta goes through Shift, which pushes an inverse operation onto UndoRedoManager inside the
 * drag's transaction. The rest maps bounds into root coordinates, clips them to enclosing items,
 * and builds mass clones of the item and its content.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class StatPageItemViewModel : ViewModelBase<StatPageItem>, IHasDisplayOptionsViewModel, ISelectable<StatPageItemViewModel>, ISelectable, IParent, IDragObserverViewModel, IMassCloneable, IHasIsDisplayOptionsHidden
    {
        /// <summary>
        /// Shift and SetBounds push their inverse operations here, and a drag wraps those pushes in
        /// one transaction.
        /// </summary>
        public readonly UndoRedoManager UndoRedoManager;

        /// <summary>
        /// Backing delegates for the Selected and Unselected events; only the IsSelected setter
        /// invokes them, and only when the value actually changes.
        /// </summary>
        private Action<StatPageItemViewModel> selected;
        private Action<StatPageItemViewModel> unselected;

        public event Action<StatPageItemViewModel> Selected
        {
            add { selected += value; }
            remove { selected -= value; }
        }
        public event Action<StatPageItemViewModel> Unselected
        {
            add { unselected += value; }
            remove { unselected -= value; }
        }

        /// <summary>
        /// A new observer is created in each OnDragStarted, so OnDragDelta and OnDragCompleted must
        /// not run before a drag has started.
        /// </summary>
        public IDragObserver DragObserver;

        /// <summary>
        /// If the model has no display options, a default instance stands in, so DisplayOptions is
        /// never null here. The marker shows only when the model carried non-default options, and
        /// the Changed handler keeps it in step after that.
        /// </summary>
        public override void SetModel(StatPageItem model)
        {
            Bounds = new RectViewModel(model.Bounds.Rounded());

            DisplayOptions = new DisplayOptionsViewModel(model.DisplayOptions ?? new DisplayOptions());
            IsDisplayOptionsMarkerShown = model.DisplayOptions != null && !model.DisplayOptions.IsDefault();
            DisplayOptions.Changed += DisplayOptions_Changed;

            Border = new BorderOptionsViewModel(model.Border);

            IsDisplayOptionsHidden = model.IsDisplayOptionsHidden;
        }

        /// <summary>
        /// Content is read without a null check, so it must be set, and its model must be a
        /// ProtoObject or the cast throws.
        /// </summary>
        public override StatPageItem GetModel(StatPageItem model)
        {
            FillModel(model);

            model.Content = (ProtoObject)Content.GetModelBase();

            return model;
        }

        /// <summary>
        /// Default display options are stored as null, which mirrors SetModel treating null as
        /// default, so a round trip keeps a missing value missing. Content is left untouched, which
        /// lets MassClone reuse this method.
        /// </summary>
        private StatPageItem FillModel(StatPageItem model)
        {
            model.DisplayOptions = DisplayOptions.GetModel();
            if (model.DisplayOptions.IsDefault())
                model.DisplayOptions = null;

            model.Bounds = Bounds.GetModel().Rounded();

            model.Border = Border.GetModel();

            return model;
        }

        public Guid IdInPage { get; set; }

        /// <summary>
        /// Lower bound on width; the edge-drag checks in OnDragDelta test against it, and Shift
        /// clamps to it.
        /// </summary>
        private double minWidth;

        public double MinWidth
        {
            get { return minWidth; }
            set
            {
                minWidth = value;
                this.RaisePropertyChanged("MinWidth");
            }
        }

        private double minHeight;
        public double MinHeight
        {
            get { return minHeight; }
            set
            {
                minHeight = value;
                this.RaisePropertyChanged("MinHeight");
            }
        }

        /// <summary>
        /// A move is accepted only when the new X and Y are strictly greater than these, so with
        /// MinXPosition 0, X 5 and shiftX -5 the new X is 0 and the move is rejected.
        /// </summary>
        public double MinXPosition;
        public double MinYPosition;

        private RectViewModel bounds;

        public RectViewModel Bounds
        {
            get { return bounds; }
            set
            {
                bounds = value;
                this.RaisePropertyChanged("Bounds");
            }
        }

        #region DisplayOptions
        private DisplayOptionsViewModel displayOptions;

        public DisplayOptionsViewModel DisplayOptions
        {
            get { return displayOptions; }
            set
            {
                displayOptions = value;
                this.RaisePropertyChanged("DisplayOptions");
            }
        }

        private bool isDisplayOptionsHidden;

        public bool IsDisplayOptionsHidden
        {
            get { return isDisplayOptionsHidden; }
            set
            {
                isDisplayOptionsHidden = value;
                this.RaisePropertyChanged("IsDisplayOptionsHidden");
            }
        }
        #endregion

        private ViewModelBase content;

        public ViewModelBase Content
        {
            get { return content; }
            set
            {
                // Setting Parent lets FindParent and GetBoundsRelativeToRoot walk up from the
                // content to this item.
                content = value;
                if(value!=null)
                    value.Parent = this;
                this.RaisePropertyChanged("Content");
            }
        }

        private bool isSelected;

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // This guard means the handlers and the editor hear only real transitions; setting
                // true twice notifies once.
                if (isSelected == value)
                    return;

                isSelected = value;
                if(value )
                {
                    selected?.Invoke(this);

                    // The editor is given the Content, not this item, and nothing happens if there
                    // is no EditorViewModel ancestor.
                    var area = this.FindParent<EditorViewModel>();
                    area?.OnItemInWorkingAreaSelected(Content);
                }
                else
                {
                    unselected?.Invoke(this);
                }
                this.RaisePropertyChanged("IsSelected");
            }
        }

        public void Select()
        {
            IsSelected = true;
        }

        private void CopyToBuffer()
        {
            // The shared buffer receives a one-element list holding this item.
            ZenreVex.Common.Buffer.SetData(new List<StatPageItemViewModel> { this });
        }

        private bool isEdgeResizingAllowed;

        public bool IsEdgeResizingAllowed
        {
            get { return isEdgeResizingAllowed; }
            set
            {
                isEdgeResizingAllowed = value;
                this.RaisePropertyChanged("IsEdgeResizingAllowed");
            }
        }

        #region IHasDisplayOptionsViewModel
        private bool isDisplayOptionsMarkerShown;
        public bool IsDisplayOptionsMarkerShown
        {
            get { return isDisplayOptionsMarkerShown; }
            set
            {
                isDisplayOptionsMarkerShown = value;
                this.RaisePropertyChanged("IsDisplayOptionsMarkerShown");
            }
        }

        private void DisplayOptions_Changed()
        {
            // The marker is recomputed from a fresh model on every change, so resetting every
            // option to default hides it again.
            IsDisplayOptionsMarkerShown = !DisplayOptions.GetModel().IsDefault();
        }
        #endregion

        private BorderOptionsViewModel border;

        public BorderOptionsViewModel Border
        {
            get { return border; }
            set
            {
                border = value;
                this.RaisePropertyChanged("Border");
            }
        }

        #region IDragObserverViewModel

        /// <summary>
        /// PreviewDragBounds is a snapshot of the bounds taken at drag start; IsBoundsNan records
        /// whether the item was auto-sized.
        /// </summary>
        protected Rect PreviewDragBounds;
        protected bool IsBoundsNan;
        private UndoTransaction transaction;

        public virtual void OnDragStarted(double actualWidth, double actualHeight)
        {
            DragObserver = new StatPageItemDragObserver(this);

            DragObserver.OnDragStarted();
            PreviewDragBounds = Bounds.GetModel();
            IsBoundsNan = false;

            // An auto-sized (NaN) width or height would make every shift NaN, so both are replaced
            // by the rendered size and set back to NaN in OnDragCompleted.
            if (double.IsNaN(Bounds.Width) || double.IsNaN(Bounds.Height))
            {
                IsBoundsNan = true;
                Bounds.Width = actualWidth;
                Bounds.Height = actualHeight;
            }

            // The Shift pushes made between StartTransaction here and EndTransaction in
            // OnDragCompleted belong to this transaction.
            transaction = new UndoTransaction("");
            UndoRedoManager.StartTransaction(transaction);
        }

        public virtual void OnDragCompleted()
        {
            DragObserver.OnDragCompleted();

            if (IsBoundsNan)
            {
                Bounds.Width = double.NaN;
                Bounds.Height = double.NaN;
            }

            UndoRedoManager.EndTransaction(transaction);
        }

        /// <summary>
        /// This is a hook for subclasses to veto a delta after the minimum checks pass; the base
        /// class accepts every delta.
        /// </summary>
        public virtual bool CanShift(DeltaSize delta)
        {
            return true;
        }

        public void OnDragDelta(double shiftX, double shiftY, HorizontalAlignment thumbHorizontalAlignment, VerticalAlignment thumbVerticalAlightment)
        {
            // Each thumb is mapped to a delta of X and Y offsets plus width and height changes,
            // and delta stays null when a check rejects it. For a left edge with shiftX 10, width
            // 100 and MinWidth 50, the new width 90 passes, so X moves by +10 and width by -10,
            // and the right edge stays put.
            DeltaSize delta = null;

            if (thumbHorizontalAlignment == HorizontalAlignment.Left && thumbVerticalAlightment == VerticalAlignment.Center)
            {
                if (Bounds.Width - shiftX >= MinWidth)
                    delta = new DeltaSize(shiftX, 0.0d, -shiftX, 0.0d);
            }
            else if (thumbHorizontalAlignment == HorizontalAlignment.Center && thumbVerticalAlightment == VerticalAlignment.Top)
            {
                if (Bounds.Height - shiftY >= MinHeight)
                    delta = new DeltaSize(0.0d, shiftY, 0.0d, -shiftY);
            }
            else if (thumbHorizontalAlignment == HorizontalAlignment.Right && thumbVerticalAlightment == VerticalAlignment.Center)
            {
                if (Bounds.Width + shiftX >= MinWidth)
                    delta = new DeltaSize(0.0d, 0.0d, shiftX, 0.0d);
            }
            else if (thumbHorizontalAlignment == HorizontalAlignment.Center && thumbVerticalAlightment == VerticalAlignment.Bottom)
            {
                if (Bounds.Height + shiftY >= MinHeight)
                    delta = new DeltaSize(0.0d, 0.0d, 0.0d, shiftY);
            }
            else if (thumbHorizontalAlignment == HorizontalAlignment.Left && thumbVerticalAlightment == VerticalAlignment.Top)
            {
                // Corner thumbs skip the minimum checks; Shift's clamp still keeps the size at or
                // above MinWidth and MinHeight.
                delta = new DeltaSize(shiftX, shiftY, -shiftX, -shiftY);
            }
            else if (thumbHorizontalAlignment == HorizontalAlignment.Left && thumbVerticalAlightment == VerticalAlignment.Bottom)
            {
                delta = new DeltaSize(shiftX, 0.0d, -shiftX, shiftY);
            }
            else if (thumbHorizontalAlignment == HorizontalAlignment.Right && thumbVerticalAlightment == VerticalAlignment.Top)
            {
                delta = new DeltaSize(0.0d, shiftY, shiftX, -shiftY);
            }
            else if (thumbHorizontalAlignment == HorizontalAlignment.Right && thumbVerticalAlightment == VerticalAlignment.Bottom)
            {
                delta = new DeltaSize(0.0d, 0.0d, shiftX, shiftY);
            }
            else
            {
                // Any other alignment, such as center on both axes, is treated as a move of the
                // whole item.
                double newX = Bounds.X + shiftX;
                double newY = Bounds.Y + shiftY;
                if (newX > MinXPosition && newY > MinYPosition)
                    delta = new DeltaSize(shiftX, shiftY, 0.0d, 0.0d);
            }

            // A rejected delta changes nothing and the observer is not notified.
            if (delta != null && CanShift(delta))
            {
                Shift(delta);
                DragObserver.OnDragDelta();
            }
        }

        public virtual void Shift(DeltaSize delta)
        {
            // The current size is captured before the change so that undo can restore it when the
            // bounds are auto-sized.
            var curWidth = Bounds.Width;
            var curheight = Bounds.Height;

            // Undo calls Shift again with the negated delta, so the undo step pushes its own
            // inverse. A NaN size is briefly replaced by the captured value so the arithmetic
            // works, then set back to NaN.
            UndoRedoManager.Push(new UndoRedoOperation<StatPageItemViewModel>(x =>
            {
                bool removeWidth = false, removeHeight = false;
                if (double.IsNaN(x.Bounds.Width))
                {
                    x.Bounds.Width = curWidth;
                    removeWidth = true;
                }
                if (double.IsNaN(x.Bounds.Height))
                {
                    x.Bounds.Height = curheight;
                    removeHeight = true;
                }
                Shift(delta.GetMultiplied(-1.0d));
                if (removeWidth)
                    x.Bounds.Width = double.NaN;
                if (removeHeight)
                    x.Bounds.Height = double.NaN;
            }), this, "");

            Bounds.X += delta.X;
            Bounds.Y += delta.Y;
            Bounds.Width += delta.Width;
            Bounds.Height += delta.Height;
            // Width and height are clamped to the minimums before rounding; a width of 60 with a
            // delta of -20 and MinWidth 50 becomes 50, not 40.
            Bounds.Width = Math.Max(Bounds.Width, MinWidth).RoundDeviation();
            Bounds.Height = Math.Max(Bounds.Height, MinHeight).RoundDeviation();
            Bounds.X = Bounds.X.RoundDeviation();
            Bounds.Y = Bounds.Y.RoundDeviation();
        }

        public void SetBounds(Rect bounds)
        {
            // The rectangle held before Bounds.SetModel applies the new one is captured for the
            // undo closure. Undo goes through SetBounds, so it records its own inverse as well.
            Rect boundsBuf = Bounds.GetModel(bounds);
            UndoRedoManager.Push(new UndoRedoOperation<StatPageItemViewModel>(x =>
            {
                x.SetBounds(boundsBuf);
            }), this, "SetBounds");

            Bounds.SetModel(bounds);
        }
        #endregion

        private ICommand copyPageItemCommand;

        public ICommand CopyPageItemCommand
        {
            get { return copyPageItemCommand; }
            set { copyPageItemCommand = value; }
        }

        public IEnumerable<object> GetChildren()
        {
            // Content is yielded even when it is null.
            yield return Content;
        }

        public Thickness GetGapBetweenContent()
        {
            // Non-popup content uses a uniform gap of 2, the same offset GetBoundsRelativeToRoot
            // adds for each enclosing item.
            return Content is PopupViewModel ? Content.Cast<PopupViewModel>().GetNonWorkingAreaThickness() : new Thickness(2);
        }

        /// <summary>
        /// Each enclosing stat page item adds its X and Y plus 2, and each popup adds its left and
        /// top non-working-area thickness. The walk stops at the first ancestor that is not
        /// IHasParent. An item at (10,10) inside an item at (30,40) maps to (42,52).
        /// </summary>
        public Rect GetBoundsRelativeToRoot()
        {
            Rect res = Bounds.GetModel();
            object curParent = base.Parent;

            while (curParent != null)
            {
                if (curParent is StatPageItemViewModel)
                {
                    RectViewModel parentPageItemBounds = curParent.Cast<StatPageItemViewModel>().Bounds;
                    res = res.Shift(parentPageItemBounds.X + 2, parentPageItemBounds.Y + 2);
                }
                if (curParent is PopupViewModel)
                {
                    var thickness = curParent.Cast<PopupViewModel>().GetNonWorkingAreaThickness();
                    res = res.Shift(thickness.Left, thickness.Top);
                }
                if (curParent is IHasParent)
                    curParent = curParent.Cast<IHasParent>().Parent;
                else
                    curParent = null;
            }

            return res;
        }

        /// <summary>
        /// returns bounds, truncated by its parent
        /// </summary>
        public Rect GetVisibleBoundsRelativeToRoot()
        {
            Rect selfBounds = GetBoundsRelativeToRoot();
            Rect visibleBounds = GetVisibleBounds();

            // A clipped-away item yields an empty rect, which drops its position too.
            return visibleBounds == default(Rect)
                ? new Rect()
                : new Rect(selfBounds.X, selfBounds.Y, visibleBounds.Width, visibleBounds.Height);
        }

        /// <summary>
        /// get bounds, truncated by its parent area
        /// </summary>
        public Rect GetVisibleBounds()
        {
            double width;
            double height;
            Rect res;
            // This recurses up the enclosing items and clips only at the parent's right and bottom
            // edges, in parent-relative coordinates. With a parent visible width of 100, X 80 and
            // width 50, the visible width is 20. A width or height of zero or less returns an
            // empty rect.
            var parent = this.FindParent<StatPageItemViewModel>();
            if (parent == null)
                return Bounds.GetModel();

            Rect parentBounds = parent.GetVisibleBounds();

            width = Math.Min(Bounds.Width, parentBounds.Width - Bounds.X);
            height = Math.Min(Bounds.Height, parentBounds.Height - Bounds.Y);

            if (width > 0 && height > 0)
                return new Rect(Bounds.X, Bounds.Y, width, height);

            res = new Rect();

            return res;
        }

        /// <summary>
        /// returns whether the item is visible, as GetVisibleBounds returns an empty rect if invisible
        /// </summary>
        public bool HasVisibleBounds()
        {
            return GetVisibleBounds() != default(Rect);
        }

        public ViewModelBase MassClone(MassCloneDialogResult dialogResult, object parent, MassCloneHelper massCloneHelper)
        {
            ViewModelBase clonedContent;

            // Cloneable content recurses with a null parent. Filter containers get a proto clone,
            // and their filter is cloned through the helper only when FilterId resolves to a
            // filter. Other content is proto-cloned.
            if (Content is IMassCloneable)
            {
                clonedContent =
                    Content.Cast<IMassCloneable>()
                        .MassClone(dialogResult, null, massCloneHelper);
            }
            else if (Content is IFilterContainer)
            {
                clonedContent = EditorFactory.GetViewModel(Content.GetModelBase().CloneByProto(), UndoRedoManager, null);

                IFilterContainer container = (IFilterContainer)clonedContent;
                Filter filter = container.FilterId.GetFilter();

                if (filter != null)
                    container.FilterId = massCloneHelper.CloneFilter(filter, dialogResult).Id;
            }
            else
            {
                clonedContent = EditorFactory.GetViewModel(Content.GetModelBase().CloneByProto(), null, UndoRedoManager);
            }

            // FillModel leaves the model's Content unset, so the cloned content is handed to the
            // constructor separately.
            StatPageItem statPageItem = FillModel(new StatPageItem()).CloneByProto<StatPageItem>();

            // Display conditions are applied only when both dialog flags are set, creating display
            // options if none exist.
            if (dialogResult.ApplyDisplayConditions && dialogResult.CloneByParameters)
                massCloneHelper.SetDisplayOptions(statPageItem.GetOrCreateDisplayOptions(), dialogResult);

            return new StatPageItemViewModel(statPageItem, clonedContent, UndoRedoManager, parent);
        }
    }
}
