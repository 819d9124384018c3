/*
 * A table-cell Border that switches its single child between a read-only TextBlock and an editable
 * TextBox according to the model's IsInEditMode. The model is the DataContext, cached in textCell
 * and re-read when the DataContext changes. PropertyChanged notifications drive alignment updates
 * and edit-mode switches. Leaving edit mode first copies the TextBox text into Model.Text, then
 * builds the display child. Focus loss, Enter or Escape ends editing; arrow keys at the end of the
 * text hand focus to an enclosing keyboard scope.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Common;
using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public class TextCellContentViewManual : Border
    {
        private TextCellContentViewModel textCell;
        private StatsTableCellViewModel cell;
        private TextBox tb;
        
        /// <summary>
        /// Cached after the first successful cast, so a later DataContext change is only seen
        /// through OnPropertyChanged replacing textCell.
        /// </summary>
        private TextCellContentViewModel Model => textCell ?? (textCell = DataContext as TextCellContentViewModel);
        
        private StatsTableCellViewModel Cell => cell ?? (cell = (VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(this) as FrameworkElement) as FrameworkElement).DataContext as StatsTableCellViewModel);

        protected override void OnInitialized(EventArgs e1)
        {
            base.OnInitialized(e1);
            Unloaded += CharCellContentViewManual_Unloaded;
            Loaded += CharCellContentViewManual_Loaded;
            // A transparent rather than null background keeps the whole cell hit-testable by WPF
            // even when it has no child.
            Background = Brushes.Transparent;
            if (!Model.IsInEditMode)
            {
                TurnOffEditMode();
            }
            else
            {
                TurnOnEditMode();
            }
            Model.PropertyChanged += ModelOnPropertyChanged;

            VerticalAlignment = Model.VerticalAlignment;
            HorizontalAlignment = Model.HorizontalAlignment;
        }

        private void Init()
        {
            if (!Model.IsInEditMode)
            {
                TurnOffEditMode();
            }
            else
            {
                TurnOnEditMode();
            }
            Model.PropertyChanged += ModelOnPropertyChanged;
        }

        /// <summary>
        /// Only a swap from one TextCellContentViewModel to another is handled. A first assignment,
        /// or a switch to another type, leaves the cached model and subscriptions unchanged.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == FrameworkElement.DataContextProperty && e.NewValue != e.OldValue && e.OldValue is TextCellContentViewModel)
            {
                if (e.NewValue is TextCellContentViewModel vm)
                {
                    (e.OldValue as TextCellContentViewModel).PropertyChanged -= ModelOnPropertyChanged;
                    textCell = vm;
                    Init();
                }
            }
        }

        private void ModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "HorizontalAlignment")
            {
                HorizontalAlignment = Model.HorizontalAlignment;
                return;
            }
            if (e.PropertyName == "VerticalAlignment")
            {
                VerticalAlignment = Model.VerticalAlignment;
                return;
            }
            if (e.PropertyName == "IsInEditMode")
                IsInEditModeChanged(Model.IsInEditMode);
        }

        /// <summary>
        /// Removing first makes the handler attached exactly once, even when Loaded follows
        /// OnInitialized or a reload. Removing a handler that is not attached does nothing.
        /// </summary>
        private void CharCellContentViewManual_Loaded(object sender, RoutedEventArgs e)
        {
            Model.PropertyChanged -= ModelOnPropertyChanged;
            Model.PropertyChanged += ModelOnPropertyChanged;
        }

        private void CharCellContentViewManual_Unloaded(object sender, RoutedEventArgs e)
        {
            Model.PropertyChanged -= ModelOnPropertyChanged;
        }

        private void IsInEditModeChanged(bool isInEditMode)
        {
            if (!isInEditMode)
            {
                TurnOffEditMode();
            }
            else
            {
                TurnOnEditMode();
            }
        }
        
        private void TurnOnEditMode()
        {
            CreateTextBox();
        }

        private void CreateTextBox()
        {
            TextBox tb = CreateNoMenuTextBox();
            Child = tb;
            tb.Loaded += TextboxOnLoaded;
            tb.LostFocus += TbOnLostFocus;
        }

        private void TurnOffEditMode()
        {
            // Commit any edited text before the TextBox is replaced; otherwise typed input would
            // be lost.
            TextBox tb = Child as TextBox;
            if (tb != null)
                Model.Text = tb.Text;
            // Empty or whitespace-only text leaves the Border without a child, so only the
            // transparent background remains.
            if (string.IsNullOrWhiteSpace(Model.Text))
            {
                Child = null;
                return;
            }
            TextBlock tb2 = new TextBlock();
            // Both bindings have no explicit source, so they resolve against the inherited
            // DataContext, the model. OneWay display means the TextBlock never writes back to
            // Text.
            tb2.SetBinding(FontOptions.ValueProperty, new System.Windows.Data.Binding("FontOptions.Value"));
            tb2.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding("Text")
            {
                Mode = System.Windows.Data.BindingMode.OneWay
            });
            Child = tb2;
        }
        
        private void TextboxOnLoaded(object _sender, RoutedEventArgs routedEventArgs)
        {
            TextBox tb = (TextBox)_sender;
            tb.Focus();
            // A non-null EditableCharBuf means editing began by typing; that text was already
            // appended in CreateNoMenuTextBox. The caret goes after it and the buffer is cleared
            // so it is not appended again.
            if (Model.EditableCharBuf != null)
            {
                tb.CaretIndex = tb.Text.Length;
                Model.EditableCharBuf = null;
                return;
            }
            // Otherwise the caret is placed at the character under the mouse; a negative index
            // means none was found, and the caret is left where it is.
            if (tb.GetCharacterIndexFromPoint(Mouse.GetPosition(tb), snapToText: true) >= 0)
            {
                tb.CaretIndex = tb.GetCharacterIndexFromPoint(Mouse.GetPosition(tb), snapToText: true);
            }
        }

        private void TbOnLostFocus(object _sender, RoutedEventArgs routedEventArgs)
        {
            // Setting the flag raises PropertyChanged, which reaches TurnOffEditMode to commit the
            // text. The handler is then removed so the discarded TextBox cannot fire it again.
            Model.IsInEditMode = false;
            ((TextBox)_sender).LostFocus -= TbOnLostFocus;
        }
        
        private TextBoxNoMenu CreateNoMenuTextBox()
        {
            TextBoxNoMenu tb = new TextBoxNoMenu
            {
                Background = System.Windows.Media.Brushes.Transparent,
                Padding = new Thickness(0.0),
                BorderThickness = new Thickness(0.0),
                Text = Model.Text + Model.EditableCharBuf,
                TextWrapping = TextWrapping.WrapWithOverflow
            };
            TextBox obj = tb;
            obj.SetBinding(FontOptions.ValueProperty, new System.Windows.Data.Binding("FontOptions.Value"));
            tb.PreviewKeyDown += delegate(object s, KeyEventArgs e)
            {
                // Only arrow keys pressed with the caret at the end leave the box; arrows
                // elsewhere keep moving the caret. Moving focus then triggers LostFocus, which
                // ends editing.
                if (!e.Key.IsArrow())
                    return;
                if (tb.CaretIndex != tb.Text.Length)
                    return;
                var uiElement = tb.FindParentsWithDataContext<IKeyboardScope>().FirstOrDefault(x => x.Focusable);
                if (uiElement != null)
                    Keyboard.Focus(uiElement);
            };
            tb.KeyDown += delegate(object s, KeyEventArgs e)
            {
                // The modifier test is exact: Ctrl+Shift+Enter does not add a newline and instead
                // falls into the Enter branch below.
                if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.Return)
                {
                    tb.Text += "\n";
                    tb.CaretIndex = tb.Text.Length + 1;
                    return;
                }
                // Normally focus moves to the keyboard scope and LostFocus ends editing. With no
                // focusable scope, editing is ended directly.
                if (e.Key == Key.Escape || e.Key == Key.Return)
                {
                    var uiElement = tb.FindParentsWithDataContext<IKeyboardScope>().FirstOrDefault((UIElement x) => x.Focusable);
                    if (uiElement == null)
                    {
                        Model.IsInEditMode = false;
                        return;
                    }
                    Keyboard.Focus(uiElement);
                }
            };
            return tb;
        }
    }
}
