// Stands in for the DevExpress.Xpf.Editors editors as the client infrastructure (007) uses them:
// plain WPF controls holding an edit value (and text), raising EditValueChanging/EditValueChanged,
// with the overridable hooks the client's editors override (key handling, popup closing, edit
// strategy, palettes). Popups hold their items; nothing is drawn beyond the WPF defaults.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Editors.EditStrategy;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Editors
{
    public class EditValueChangingEventArgs : RoutedEventArgs
    {
        public EditValueChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }

        public object NewValue { get; }

        public bool IsCancel { get; set; }
    }

    public delegate void EditValueChangingEventHandler(object sender, EditValueChangingEventArgs e);

    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }

        public object NewValue { get; }
    }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public enum PopupCloseMode
    {
        Normal,
        Cancel
    }

    public class ClosePopupEventArgs : RoutedEventArgs
    {
        public ClosePopupEventArgs(PopupCloseMode closeMode, object editValue)
        {
            CloseMode = closeMode;
            EditValue = editValue;
        }

        public PopupCloseMode CloseMode { get; }

        public object EditValue { get; set; }
    }

    public delegate void ClosePopupEventHandler(object sender, ClosePopupEventArgs e);

    public class ClosingPopupEventArgs : ClosePopupEventArgs
    {
        public ClosingPopupEventArgs(PopupCloseMode closeMode, object editValue) : base(closeMode, editValue)
        {
        }

        public bool Cancel { get; set; }
    }

    public delegate void ClosingPopupEventHandler(object sender, ClosingPopupEventArgs e);

    /// <summary>
    /// An editor, as the grid's editor events hand it on.
    /// </summary>
    public interface IBaseEdit
    {
    }

    /// <summary>
    /// Base of every editor: the edit value, its change events and the edit strategy that
    /// applies typed text.
    /// </summary>
    public partial class BaseEdit : Control, IBaseEdit
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            nameof(EditValue), typeof(object), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValuePropertyChanged, CoerceEditValue));

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            nameof(IsReadOnly), typeof(bool), typeof(BaseEdit));

        public static readonly DependencyProperty StyleSettingsProperty = DependencyProperty.Register(
            nameof(StyleSettings), typeof(BaseEditSettings), typeof(BaseEdit), new PropertyMetadata(null, OnStyleSettingsChanged));

        private EditStrategyBase _editStrategy;

        public BaseEdit()
        {
            Loaded += OnLoaded;
        }

        public event EditValueChangingEventHandler EditValueChanging;

        public event EditValueChangedEventHandler EditValueChanged;

        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        public BaseEditSettings StyleSettings
        {
            get => (BaseEditSettings)GetValue(StyleSettingsProperty);
            set => SetValue(StyleSettingsProperty, value);
        }

        public virtual string DisplayText => Convert.ToString(EditValue);

        public bool ValidateOnTextInput { get; set; } = true;

        /// <summary>
        /// Created on first use by CreateEditStrategy.
        /// </summary>
        public EditStrategyBase EditStrategy => _editStrategy ??= CreateEditStrategy();

        protected virtual EditStrategyBase CreateEditStrategy() => new TextEditStrategy(this);

        protected virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Whether the editor handles the key itself rather than letting the grid have it.
        /// </summary>
        protected virtual bool NeedsKey(Key key, ModifierKeys modifiers) => false;

        protected virtual void OnEditValueChanged(object oldValue, object newValue)
        {
            EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(oldValue, newValue));
        }

        private static object CoerceEditValue(DependencyObject d, object baseValue)
        {
            var edit = (BaseEdit)d;
            var args = new EditValueChangingEventArgs(edit.EditValue, baseValue);
            edit.EditValueChanging?.Invoke(edit, args);
            return args.IsCancel ? edit.EditValue : baseValue;
        }

        private static void OnEditValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BaseEdit)d).OnEditValueChanged(e.OldValue, e.NewValue);
        }

        private static void OnStyleSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (e.NewValue as BaseEditSettings)?.SetOwner((BaseEdit)d);
        }
    }

    /// <summary>
    /// An editor with text: the text box it edits in and the text it shows.
    /// </summary>
    public partial class TextEditBase : BaseEdit
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            nameof(Text), typeof(string), typeof(TextEditBase),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((TextEditBase)d).OnTextChanged((string)e.OldValue, (string)e.NewValue)));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public EditBoxTextBox EditBox { get; } = new EditBoxTextBox();

        public int CaretIndex
        {
            get => EditBox.CaretIndex;
            set => EditBox.CaretIndex = value;
        }

        public bool AcceptsReturn
        {
            get => EditBox.AcceptsReturn;
            set => EditBox.AcceptsReturn = value;
        }

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get => EditBox.VerticalScrollBarVisibility;
            set => EditBox.VerticalScrollBarVisibility = value;
        }

        /// <summary>
        /// Clicking or tabbing into the editor selects its text.
        /// </summary>
        public bool SelectAllOnGotFocus { get; set; }

        public override string DisplayText => Text;

        public void SelectAll() => EditBox.SelectAll();

        protected virtual void OnTextChanged(string oldText, string text)
        {
        }
    }

    public class TextEdit : TextEditBase
    {
    }

    public class ButtonEdit : TextEdit
    {
    }

    public class SpinEdit : TextEdit
    {
        public decimal Value
        {
            get => EditValue == null ? 0m : Convert.ToDecimal(EditValue);
            set => EditValue = value;
        }

        public decimal? MinValue { get; set; }

        public decimal? MaxValue { get; set; }
    }

    /// <summary>
    /// An editor with a drop-down.
    /// </summary>
    public class PopupBaseEdit : ButtonEdit
    {
        public Popup Popup { get; } = new Popup();

        /// <summary>
        /// The content of the popup.
        /// </summary>
        public FrameworkElement PopupElement
        {
            get => Popup.Child as FrameworkElement;
            protected set => Popup.Child = value;
        }

        public event RoutedEventHandler PopupOpened;

        public bool IsPopupOpen
        {
            get => Popup.IsOpen;
            set => Popup.IsOpen = value;
        }

        public event ClosingPopupEventHandler PopupClosing;

        public event ClosePopupEventHandler PopupClosed;

        public event RoutedEventHandler PopupOpening;

        public void ShowPopup()
        {
            PopupOpening?.Invoke(this, new RoutedEventArgs());
            IsPopupOpen = true;
            PopupOpened?.Invoke(this, new RoutedEventArgs());
        }

        public void ClosePopup() => ClosePopup(PopupCloseMode.Normal);

        public void CancelPopup() => ClosePopup(PopupCloseMode.Cancel);

        public void ClosePopup(PopupCloseMode mode)
        {
            var closing = new ClosingPopupEventArgs(mode, EditValue);
            PopupClosing?.Invoke(this, closing);
            if (closing.Cancel) return;
            IsPopupOpen = false;
            if (mode == PopupCloseMode.Normal) EditValue = closing.EditValue;
            PopupClosed?.Invoke(this, new ClosePopupEventArgs(mode, EditValue));
        }

        protected virtual bool IsClosePopupWithAcceptGesture(Key key, ModifierKeys modifiers) =>
            key == Key.Enter && modifiers == ModifierKeys.None;

        protected virtual bool ProcessPopupPreviewKeyDown(KeyEventArgs e) => false;

        protected virtual void BeforePreviewKeyDown(KeyEventArgs e)
        {
        }

        protected virtual void ClosePopupOnClick() => ClosePopup();

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            BeforePreviewKeyDown(e);
            if (IsPopupOpen && !e.Handled)
            {
                e.Handled = ProcessPopupPreviewKeyDown(e);
                if (!e.Handled && IsClosePopupWithAcceptGesture(e.Key, Keyboard.Modifiers))
                {
                    ClosePopup();
                    e.Handled = true;
                }
            }

            base.OnPreviewKeyDown(e);
        }
    }

    /// <summary>
    /// A drop-down of items: the item source and the members shown and stored.
    /// </summary>
    public class LookUpEditBase : PopupBaseEdit
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(object), typeof(LookUpEditBase));

        public object ItemsSource
        {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string DisplayMember { get; set; }

        public string ValueMember { get; set; }

        public bool IsCaseSensitiveSearch { get; set; }

        /// <summary>
        /// The text typed for the incremental search, as the edit strategy last saw it.
        /// </summary>
        public string AutoSearchText => (EditStrategy as LookUpEditStrategyBase)?.AutoSearchText ?? string.Empty;

        public object SelectedItem { get; set; }

        /// <summary>
        /// The items the drop-down offers (the stand-in does not filter them).
        /// </summary>
        public IEnumerable FilteredItems => ItemsSource as IEnumerable ?? Array.Empty<object>();

        /// <summary>
        /// Raised with a value typed in the edit box; a handler that takes it sets Handled.
        /// </summary>
        public event ProcessNewValueEventHandler ProcessNewValue;

        internal void OnProcessNewValue(string text) => ProcessNewValue?.Invoke(this, new ProcessNewValueEventArgs(text));

        protected override EditStrategyBase CreateEditStrategy() => new LookUpEditStrategyBase(this);
    }

    public class ComboBoxEdit : LookUpEditBase
    {
        public IList Items { get; } = new ObservableCollection<object>();

        protected override EditStrategyBase CreateEditStrategy() => new ComboBoxEditStrategy(this);
    }

    public class ColorPalette
    {
        public ColorPalette(string name, params Color[] colors)
        {
            Name = name;
            Colors = new ColorCollection();
            foreach (var color in colors) Colors.Add(color);
        }

        public string Name { get; }

        public ColorCollection Colors { get; }
    }

    public class ColorCollection : ObservableCollection<Color>
    {
    }

    public class PaletteCollection : ObservableCollection<ColorPalette>
    {
    }

    /// <summary>
    /// A colour chooser: the chosen colour and the palettes offered.
    /// </summary>
    public class ColorEdit : BaseEdit
    {
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            nameof(Color), typeof(Color), typeof(ColorEdit),
            new FrameworkPropertyMetadata(Colors.Transparent, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((ColorEdit)d).EditValue = e.NewValue));

        public ColorEdit()
        {
            InitializePaletteCollection();
        }

        public PaletteCollection Palettes { get; } = new PaletteCollection();

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        public Color DefaultColor { get; set; }

        /// <summary>
        /// Choosing a colour closes the popup the editor sits in.
        /// </summary>
        public bool CloseOwnerPopupOnClick { get; set; }

        protected virtual void InitializePaletteCollection()
        {
        }
    }

    public class PopupColorEdit : PopupBaseEdit
    {
        public PopupColorEdit()
        {
            InitializePaletteCollection();
        }

        public PaletteCollection Palettes { get; } = new PaletteCollection();

        public Color Color
        {
            get => EditValue is Color c ? c : Colors.Transparent;
            set => EditValue = value;
        }

        protected virtual void InitializePaletteCollection()
        {
        }
    }
}

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// How an editor applies typed text and key presses to its edit value.
    /// </summary>
    public class EditStrategyBase
    {
        public EditStrategyBase(BaseEdit editor)
        {
            Editor = editor;
        }

        protected BaseEdit Editor { get; }

        protected virtual void ProcessPreviewKeyDownInternal(KeyEventArgs e)
        {
        }
    }
}

namespace DevExpress.Xpf.Editors.Settings
{
    /// <summary>
    /// Settings shared by the editors of a column; they know the editor that owns them.
    /// </summary>
    public class BaseEditSettings : DependencyObject
    {
        public BaseEdit Owner { get; private set; }

        internal void SetOwner(BaseEdit owner)
        {
            var old = Owner;
            Owner = owner;
            OnOwnerChanged(old, owner);
        }

        protected virtual void OnOwnerChanged(BaseEdit oldValue, BaseEdit newValue)
        {
        }
    }

    public class TextEditSettings : BaseEditSettings
    {
        public TextWrapping TextWrapping { get; set; } = TextWrapping.NoWrap;
    }

    public class ComboBoxEditSettings : TextEditSettings
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(object), typeof(ComboBoxEditSettings));

        public object ItemsSource
        {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string DisplayMember { get; set; }

        public string ValueMember { get; set; }
    }
}

namespace DevExpress.Xpf.Editors.EditStrategy
{
    public class TextEditStrategy : EditStrategyBase
    {
        public TextEditStrategy(BaseEdit editor) : base(editor)
        {
        }

        /// <summary>
        /// Takes a value typed by the user; true when it was accepted.
        /// </summary>
        public virtual bool ProcessNewValue(string editText)
        {
            Editor.EditValue = editText;
            return true;
        }
    }

    /// <summary>
    /// The items of a drop-down with the display filter the typed text sets on them.
    /// </summary>
    public class ItemsProvider
    {
        public DevExpress.Data.Filtering.CriteriaOperator DisplayFilterCriteria { get; private set; }

        public void SetDisplayFilterCriteria(DevExpress.Data.Filtering.CriteriaOperator criteria, object handle)
        {
            DisplayFilterCriteria = criteria;
        }
    }

    /// <summary>
    /// A drop-down's strategy: the text typed for incremental search filters the items, and a new
    /// value is taken from the text.
    /// </summary>
    public partial class LookUpEditStrategyBase : TextEditStrategy
    {
        public LookUpEditStrategyBase(LookUpEditBase editor) : base(editor)
        {
        }

        public ItemsProvider ItemsProvider { get; } = new ItemsProvider();

        public object CurrentDataViewHandle { get; } = new object();

        public string AutoSearchText { get; protected set; } = string.Empty;

        public virtual void AutoSearchTextChanged(string text)
        {
            AutoSearchText = text ?? string.Empty;
            UpdateDisplayFilter();
        }

        public virtual void UpdateDisplayFilter()
        {
        }

        /// <summary>
        /// A typed value goes to the editor's ProcessNewValue handlers (the stand-in does not match
        /// it against the items), then is taken.
        /// </summary>
        public override bool ProcessNewValue(string editText)
        {
            ((LookUpEditBase)Editor).OnProcessNewValue(editText);
            return base.ProcessNewValue(editText);
        }

        /// <summary>
        /// Takes a value typed by the user; true when it was accepted.
        /// </summary>
        /// <summary>
        /// The editor's edit box, whose text the strategy reads and writes.
        /// </summary>
        protected TextBox EditBox => (Editor as TextEditBase)?.EditBox;

        /// <summary>
        /// Holds the value being edited until it is posted to the editor.
        /// </summary>
        protected ValueContainerService ValueContainer => _valueContainer ??= new ValueContainerService(Editor);

        private ValueContainerService _valueContainer;

        /// <summary>
        /// Shows the edit value as the editor's text.
        /// </summary>
        protected void UpdateDisplayText()
        {
            if (Editor is TextEditBase textEdit)
            {
                textEdit.Text = Convert.ToString(Editor.EditValue);
            }
        }

        /// <summary>
        /// Takes the text typed so far as the incremental search text.
        /// </summary>
        public void UpdateAutoSearchText(string text) => AutoSearchTextChanged(text);

        protected virtual void AcceptPopupValueInternal(object editValue)
        {
            Editor.EditValue = editValue;
        }
    }

    /// <summary>
    /// The value being edited, posted to the editor as its edit value.
    /// </summary>
    public class ValueContainerService
    {
        private readonly BaseEdit _editor;

        public ValueContainerService(BaseEdit editor)
        {
            _editor = editor;
        }

        public object EditValue => _editor.EditValue;

        public void SetEditValue(object editValue, DevExpress.Xpf.Editors.Validation.Native.UpdateEditorSource updateSource)
        {
            _editor.EditValue = editValue;
        }
    }

    public class ComboBoxEditStrategy : LookUpEditStrategyBase
    {
        public ComboBoxEditStrategy(ComboBoxEdit editor) : base(editor)
        {
        }

        protected new ComboBoxEdit Editor => (ComboBoxEdit)base.Editor;
    }
}

namespace DevExpress.Xpf.Editors.Validation.Native
{
    /// <summary>
    /// What caused an editor's value to be updated.
    /// </summary>
    public enum UpdateEditorSource
    {
        DoValidate,
        TextInput,
        ValueChanging,
        EnterKeyPressed,
        LostFocus
    }
}

namespace DevExpress.Xpf.Core
{
    using System.Windows.Input;

    /// <summary>
    /// Walks the visual tree.
    /// </summary>
    public static class LayoutTreeHelper
    {
        public static System.Collections.Generic.IEnumerable<DependencyObject> GetVisualChildren(DependencyObject parent)
        {
            if (!(parent is System.Windows.Media.Visual)) yield break;
            var count = System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < count; i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                yield return child;
                foreach (var descendant in GetVisualChildren(child)) yield return descendant;
            }
        }
    }
}

namespace DevExpress.Xpf.Editors.Helpers
{
    using System.Windows.Input;

    /// <summary>
    /// Reads modifier keys from a key event (falling back to the keyboard's current state).
    /// </summary>
    public static class ModifierKeysHelper
    {
        public static ModifierKeys GetKeyboardModifiers(KeyEventArgs e) =>
            e?.KeyboardDevice?.Modifiers ?? Keyboard.Modifiers;

        public static bool IsCtrlPressed(ModifierKeys modifiers) => (modifiers & ModifierKeys.Control) != 0;

        public static bool IsShiftPressed(ModifierKeys modifiers) => (modifiers & ModifierKeys.Shift) != 0;
    }
}
