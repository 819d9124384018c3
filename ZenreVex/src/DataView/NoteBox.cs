/*
 * A rich-text note editor that holds poker hands shown as embedded HandView controls alongside
 * free text. Hands come in by drag and drop or by direct calls to InsertHand, which place them
 * near a text position or append them to the first paragraph. Once an inserted view has loaded,
 * the editor widens its minimum and page widths to fit every embedded hand. Key releases, mouse
 * presses and drops set the IsDirty flag, and IsEmpty is recomputed from the document so that
 * IsEmptyChanged listeners can react.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using ZenreVex.Common;
using ZenreVex.ParseAndProcess;
using Common;

namespace ZenreVex.DataView
{
	public class NoteBox : RichTextBox
	{
		/// <summary>
		/// Starts as true, so an editor with no document set yet counts as empty until a key
		/// release, an insert or SetDocument updates it.
		/// </summary>
		public static readonly DependencyProperty IsEmptyProperty = DependencyProperty.Register("IsEmpty", typeof(bool), typeof(NoteBox), new PropertyMetadata(true, OnIsEmptyPropertyChanged));

		public static readonly DependencyProperty HeronameProperty = DependencyProperty.Register("Heroname", typeof(string), typeof(NoteBox), new PropertyMetadata(null));

		/// <summary>
		/// Set by mouse presses, key releases and drops; nothing in this class clears it, so a
		/// caller must reset it after saving.
		/// </summary>
		public bool IsDirty;

		public event Action<NoteBox> IsEmptyChanged;

		public NoteBox()
		{
			AllowDrop = true;
			KeyDown += HandleKeyDown;
			KeyUp += HandleKeyUp;
			PreviewMouseDown += HandleMouseDown;
			PreviewDragOver += HandleDragOver;
			PreviewDrop += HandleDrop;
		}

		public bool IsEmpty
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (bool)GetValue(IsEmptyProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(IsEmptyProperty, value);
			}
		}

		public string Heroname
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)GetValue(HeronameProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(HeronameProperty, value);
			}
		}

		/// <summary>
		/// The getter has a side effect: when the document has no paragraph, it adds a new empty
		/// one and returns that, so the result is never null.
		/// </summary>
		public Paragraph RootPar
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				Paragraph paragraph = base.Document.Blocks.OfType<Paragraph>().FirstOrDefault<Paragraph>();
				if (paragraph == null)
				{
					paragraph = new Paragraph();
					base.Document.Blocks.Add(paragraph);
				}
				return paragraph;
			}
		}

		private static void OnIsEmptyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (e.NewValue != e.OldValue)
			{
				(d as NoteBox).RaiseIsEmptyChanged();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleKeyDown(object sender, KeyEventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleMouseDown(object sender, MouseButtonEventArgs e)
		{
			this.IsDirty = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleDrop(object sender, DragEventArgs e)
		{
			ZenreVex.ParseAndProcess.Hand hand = e.GetDragData<ZenreVex.ParseAndProcess.Hand>();
			if (hand == null)
			{
				return;
			}
			// The snapped hit-test position is moved one insertion step forward; at the end of the
			// document this can give null, which InsertHand handles by appending to RootPar.
			TextPointer textPointer = this.GetPositionFromPoint(e.GetPosition(this), true).GetNextInsertionPosition(LogicalDirection.Forward);
			this.InsertHand(hand, textPointer);
			this.IsDirty = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleDragOver(object sender, DragEventArgs e)
		{
			e.Effects = DragDropEffects.All;
			e.Handled = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InsertHand(ZenreVex.ParseAndProcess.Hand hand, TextPointer pointer)
		{
			// Placement depends on the pointer: inside an inline, the view goes right after that
			// inline. With no pointer or no enclosing paragraph, an empty run, a line break and
			// the view are appended to RootPar. In a paragraph but not inside an inline, the same
			// three items are appended to that paragraph. In the two append cases the caret is
			// placed in the new run, ahead of the hand.
			HandView handView = new HandView(hand, this.Heroname, null, null, true, true);
			Run run = new Run();
			if (pointer != null && pointer.Paragraph != null && pointer.Parent is Inline)
			{
				pointer.Paragraph.Inlines.InsertAfter(pointer.Parent as Inline, new InlineUIContainer(handView));
			}
			else if (pointer == null || pointer.Paragraph == null)
			{
				this.RootPar.Inlines.Add(run);
				this.RootPar.Inlines.Add(new LineBreak());
				this.RootPar.Inlines.Add(new InlineUIContainer(handView));
				base.Focus();
				base.CaretPosition = run.ContentStart;
			}
			else if (!(pointer.Parent is Inline))
			{
				pointer.Paragraph.Inlines.Add(run);
				pointer.Paragraph.Inlines.Add(new LineBreak());
				pointer.Paragraph.Inlines.Add(handView);
				base.Focus();
				base.CaretPosition = run.ContentStart;
			}
			// The width adjustment waits for Loaded because the view can only be measured once it
			// is in the tree; the handler then unsubscribes, so it runs once per view.
			handView.Loaded += new RoutedEventHandler(this.HandleHandViewLoaded);
			handView.MouseEnter += new MouseEventHandler(this.HandleHandViewMouseEnter);
			// Going from true to false raises IsEmptyChanged through the property callback.
			this.IsEmpty = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleHandViewMouseEnter(object sender, MouseEventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleHandViewLoaded(object sender, RoutedEventArgs e)
		{
			HandView handView = (HandView)sender;
			handView.Loaded -= new RoutedEventHandler(this.HandleHandViewLoaded);
			this.AdjustMinWidthToHandViews();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCaretAfterFirstBlock()
		{
			// Focus goes through DispatcherHelper at Input priority rather than being set
			// directly, and the caret is then put at the end of the first inline, or at the end of
			// the paragraph when it has no inlines.
			DispatcherHelper.Invoke(new Action(this.FocusForCaretAfterFirstBlock), System.Windows.Threading.DispatcherPriority.Input);
			Paragraph paragraph = base.Document.Blocks.FirstBlock as Paragraph;
			if (paragraph == null)
			{
				return;
			}
			if (paragraph.Inlines.FirstInline != null)
			{
				base.CaretPosition = paragraph.Inlines.FirstInline.ContentEnd;
				return;
			}
			base.CaretPosition = paragraph.ContentEnd;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCaretBeforeFirstBlock()
		{
			// Mirrors SetCaretAfterFirstBlock, but puts the caret before the first inline's
			// element, or at the paragraph's start when it has no inlines.
			DispatcherHelper.Invoke(new Action(this.FocusForCaretBeforeFirstBlock), System.Windows.Threading.DispatcherPriority.Input);
			Paragraph paragraph = base.Document.Blocks.FirstBlock as Paragraph;
			if (paragraph == null)
			{
				return;
			}
			if (paragraph.Inlines.FirstInline != null)
			{
				base.CaretPosition = paragraph.Inlines.FirstInline.ElementStart;
				return;
			}
			base.CaretPosition = paragraph.ContentStart;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FocusForCaretAfterFirstBlock()
		{
			base.Focus();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FocusForCaretBeforeFirstBlock()
		{
			base.Focus();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleKeyUp(object sender, KeyEventArgs e)
		{
			// Emptiness is recomputed on every key release, so typing or deleting text can raise
			// IsEmptyChanged in either direction.
			IsEmpty = base.Document.IsEmpty(2);
			IsDirty = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AdjustMinWidthToHandViews()
		{
			// Only HandView containers directly in the first paragraph are measured, at unbounded
			// size. MinWidth only grows: a view wanting 300 with MinWidth 200 gives 315, and a
			// later view wanting 100 leaves it at 315.
			foreach (HandView handView in from x in this.RootPar.Inlines.OfType<InlineUIContainer>()
				where x.Child is HandView
				select x.Child.Cast<HandView>())
			{
				handView.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
				this.MinWidth = Math.Max(this.MinWidth, handView.DesiredSize.Width + 15.0);
			}
			base.Document.MinPageWidth = this.MinWidth;
			// A NaN PageWidth means no width was set, so it takes MinWidth; otherwise it keeps the
			// larger value, e.g. 400 stays 400 when MinWidth is 315. MaxPageWidth is then raised
			// so it never falls below MinPageWidth.
			if (!double.IsNaN(base.Document.PageWidth))
			{
				base.Document.PageWidth = Math.Max(this.MinWidth, base.Document.PageWidth);
			}
			else
			{
				base.Document.PageWidth = this.MinWidth;
			}
			base.Document.MaxPageWidth = Math.Max(base.Document.MaxPageWidth, base.Document.MinPageWidth);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RaiseIsEmptyChanged()
		{
			if (this.IsEmptyChanged != null)
			{
				this.IsEmptyChanged(this);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetIsEmpty()
		{
			return base.Document.IsEmpty(2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FlowDocument SetDocument(FlowDocument doc)
		{
			base.Document = doc;
			// Refreshing IsEmpty here lets IsEmptyChanged listeners follow the new document
			// without waiting for a key release.
			this.IsEmpty = doc.IsEmpty(2);
			return doc;
		}
	}
}
