/*
 * A DevExpress combo box editor whose suggestion popup opens when the typed text yields a partial
 * name that prefix-matches an item's Name, or on Ctrl+Space or BrowserRefresh, and is cancelled
 * when that stops being true. A separate host element held in the UIElement property gets keyboard
 * handlers. These are attached when the property changes and on Loaded, and detached on Unloaded
 * and Dispose. They raise CtrlPressed on Ctrl press and release, move the caret one step on plain
 * Left/Right, forward Tab/Return into an open popup, and on Escape restore the text captured
 * first. The _closingPopUp flag links a popup cancelled by typing to the next LostFocus, which
 * then puts focus back on the editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    public class BaseEditor : ComboBoxEdit, IHaveUserRequestingPopupEvent, IHandleFunctionSelect, IHaveSelectionStatus, IDisposable
    {
        public BaseEditor()
        {
            this.PreviewKeyDown += OnPreviewKeyDown;
            PopupOpened += OnPopupOpened;
            LostFocus += OnLostFocus;
            EditValueChanging += BaseEditorEditValueChanging;
            Loaded += BaseEditorLoaded;
            Unloaded += BaseEditorUnloaded;
        }
        /// <summary>
        /// Captured only while still null, from EditBox.Text on Loaded or on the first
        /// EditValueChanging, so later edits never overwrite it; DisgardChanges writes it back.
        /// </summary>
        private string _initialValue;
        /// <summary>
        /// Set just before a typing-triggered CancelPopup so the resulting focus loss is turned
        /// into a refocus; OnLostFocus clears it.
        /// </summary>
        private bool _closingPopUp;
        public event EventHandler UserRequestingPopup;

        public event EventHandler<FunctionSelectedEventArgs> FunctionSelected;

        public event EventHandler<CtrlPressEventArgs> CtrlPressed;

        public UIElement UIElement
        {
            get => (UIElement)GetValue(UIElementProperty);
            set => SetValue(UIElementProperty, value);
        }

        /// <summary>
        /// The change callback hands old and new values to UIElementChanged, which moves the key
        /// handlers from the old host element to the new one.
        /// </summary>
        public static readonly DependencyProperty UIElementProperty =
            DependencyProperty.Register("UIElement", typeof(UIElement), typeof(BaseEditor),
                new PropertyMetadata((o, args) => ((BaseEditor)o).UIElementChanged(args)));

        /// <summary>
        /// While true, OnTextChanged never opens the popup, so text written by picking an item does
        /// not reopen the list.
        /// </summary>
        public bool IsItemBeingSelected { get; set; }

        void BaseEditorLoaded(object sender, RoutedEventArgs e)
        {
            if (UIElement != null)
            {
                // Removing before adding leaves each handler attached once even if
                // UIElementChanged already attached it; removing an absent handler does nothing.
                UIElement.PreviewKeyDown -= GridPreviewKeyDown;
                UIElement.KeyDown -= GridKeyDown;
                UIElement.KeyUp -= GridKeyUp;
                UIElement.PreviewKeyDown += GridPreviewKeyDown;
                UIElement.KeyDown += GridKeyDown;
                UIElement.KeyUp += GridKeyUp;
            }

            if (_initialValue == null)
            {
                _initialValue = EditBox.Text;
            }
        }

        void BaseEditorUnloaded(object sender, RoutedEventArgs e)
        {
            if (UIElement != null)
            {
                UIElement.PreviewKeyDown -= GridPreviewKeyDown;
                UIElement.KeyDown -= GridKeyDown;
                UIElement.KeyUp -= GridKeyUp;
            }
        }

        void BaseEditorEditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            if (_initialValue == null)
            {
                _initialValue = EditBox.Text;
            }
        }

        void OnLostFocus(object sender, RoutedEventArgs e)
        {
            // With no popup open or closing, the focus loss passes through, and it is marked
            // handled only if keyboard focus is still inside the control.
            if (!_closingPopUp && !IsPopupOpen)
            {
                // weird bug where at some point keyboard focus is not within ComboBox, need to set focus to combobox for subsequent typing
                if (IsKeyboardFocusWithin)
                {
                    e.Handled = true;
                }

                return;
            }

            // else set focus to self
            e.Handled = true;
            _closingPopUp = false;
            // Focus is queued at Input priority so it runs after the current focus change has
            // finished rather than inside it.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>{Focus();}));

        }
        

        void OnPopupOpened(object sender, RoutedEventArgs e)
        {
            // Keyboard focus goes into the list box so arrow keys move through items as soon as
            // the popup appears.
            if (PopupElement is ListBox listBox)
            {
                listBox.Focus();
                Keyboard.Focus(listBox);
            }
        }

        public void UIElementChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is UIElement)
            {
                ((UIElement)e.NewValue).PreviewKeyDown += GridPreviewKeyDown;
                ((UIElement)e.NewValue).KeyDown += GridKeyDown;
                ((UIElement)e.NewValue).KeyUp += GridKeyUp;
            }

            if (e.OldValue is UIElement)
            {
                ((UIElement)e.OldValue).PreviewKeyDown -= GridPreviewKeyDown;
                ((UIElement)e.OldValue).KeyDown -= GridKeyDown;
                ((UIElement)e.OldValue).KeyUp -= GridKeyUp;
            }
        }

        private bool IsControlPressed(KeyEventArgs e)
        {
            // Auto-repeat events are ignored, so holding Ctrl raises a single press.
            return !e.IsRepeat &&
                    (e.Key == Key.RightCtrl || e.Key == Key.LeftCtrl);
        }

        void GridKeyUp(object sender, KeyEventArgs e)
        {
            if (CtrlPressed != null && IsControlPressed(e))
            {
                // false marks release and true, in GridKeyDown, marks press.
                CtrlPressed(this, new CtrlPressEventArgs(false));
            }
        }

        void GridKeyDown(object sender, KeyEventArgs e)
        {
            if (CtrlPressed != null && IsControlPressed(e))
            {
                CtrlPressed(this, new CtrlPressEventArgs(true));
            }
        }


        public void GridPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // special case handling for left/right arrow keys for moving around in text editor
            if (e.Key == Key.Left && !ModifierKeysHelper.IsCtrlPressed(ModifierKeysHelper.GetKeyboardModifiers(e)) && !ModifierKeysHelper.IsShiftPressed(ModifierKeysHelper.GetKeyboardModifiers(e)))
            {
                EditBox.SelectionLength = 0;

                if ( EditBox.SelectionStart > 0)
                {
                   EditBox.SelectionStart--;
                    e.Handled =true;
                }
            }

            if (e.Key == Key.Right && !ModifierKeysHelper.IsCtrlPressed(ModifierKeysHelper.GetKeyboardModifiers(e)) && !ModifierKeysHelper.IsShiftPressed(ModifierKeysHelper.GetKeyboardModifiers(e)))
            {
               EditBox.SelectionLength = 0;

                // Same for Right, bounded by text length: with "abc" and the caret at 3, nothing
                // moves and the key is not handled.
                if ( EditBox.SelectionStart <  EditBox.Text.Length)
                {
                   EditBox.SelectionStart++;
                    e.Handled = true;
                }
            }

            if (e.Key == Key.Escape)
            {
                // Escape is not marked handled, so the host element still receives it after the
                // value is restored.
                DisgardChanges();
            }

            if (Popup != null && IsPopupOpen)
            {
                if (e.Key == Key.Tab || e.Key == Key.Return)
                {
                    // A new PreviewKeyDown for the same key is raised on the popup, using the
                    // sender's presentation source, so the popup processes Tab/Return itself.
                    var source = PresentationSource.FromDependencyObject((DependencyObject)sender);
                    var eventToRaise = new KeyEventArgs(Keyboard.PrimaryDevice, source, Environment.TickCount, e.Key)
                        {RoutedEvent = PreviewKeyDownEvent, Source = Popup};
                    Popup.RaiseEvent(eventToRaise);

                    // do not accept, else value change will be raised and lead to wrong recalculation (exception in deriving analytics)
                    e.Handled = true;
                }
            }
        }

        public void DisgardChanges()
        {
            this.EditBox.EditValue = _initialValue;
        }

        void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // && binds tighter than ||, so this matches Ctrl+Space, or BrowserRefresh with any
            // modifiers.
            if (e.Key == Key.Space && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control || e.Key == Key.BrowserRefresh)
            {
                // Subscribers are notified before the popup is shown.
                UserRequestingPopup?.Invoke(this, EventArgs.Empty);

                ShowPopup();
                
                e.Handled = true;
            }
        }

        protected override void OnTextChanged(string oldText, string text)
        {
            // Opening needs three conditions: no item selection in progress, a matching item, and
            // keyboard focus inside the control. Otherwise an open popup is cancelled.
            var hasItems = HasMatchingItems(text.GetPartialFunctionName()); 
            
            if (!IsItemBeingSelected && hasItems && IsKeyboardFocusWithin)
            {
                ShowPopup();
            }
            else if (IsPopupOpen)
            {
                _closingPopUp = true;
                CancelPopup();
            }

            base.OnTextChanged(oldText, text);
        }

        protected virtual bool HasMatchingItems(string text)
        {
            // Empty or whitespace text never matches, so the popup never opens for it.
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            // ItemsSource is read as TokenMetadataViewModel items and null gives false; a Name
            // "Sum" matches "su" because the comparison ignores case.
            var metaData = (IEnumerable<TokenMetadataViewModel>)ItemsSource;
            return metaData != null &&
                   metaData.Any(m => m.Name.StartsWith(text, StringComparison.InvariantCultureIgnoreCase));
        }

        protected override bool IsClosePopupWithAcceptGesture(Key key, ModifierKeys modifiers)
        {
            // Tab closes the popup and accepts the selection, in addition to the base gestures.
            if (key == Key.Tab)
            {
                return true;
            }

            return base.IsClosePopupWithAcceptGesture(key, modifiers);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the host element's key handlers are removed; with disposing false nothing
            // happens.
            if (disposing && UIElement != null)
            {
                UIElement.PreviewKeyDown -= GridPreviewKeyDown;
                UIElement.KeyDown -= GridKeyDown;
                UIElement.KeyUp -= GridKeyUp;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        public void OnFunctionSelected(string function)
        {
            FunctionSelected?.Invoke(this, new FunctionSelectedEventArgs(function));
        }
    }
}
