// Stands in for DevExpress.Xpf.RichEdit (RichEditControl, RichEditUICommand), the rich-text editor of
// the desktop client's (006) notes and licence agreement. Plain stand-in: the control keeps the
// document bytes it is given (it does not parse or render RTF), its read-only state, undo steps and
// options; the UI commands act on the control passed as their parameter.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;

namespace DevExpress.XtraRichEdit
{
    public enum DocumentCapability
    {
        Default,
        Disabled,
        Enabled,
        Hidden
    }

    public enum AutoSizeMode
    {
        None,
        Horizontal,
        Vertical,
        Both
    }

    public class DocumentCapabilitiesOptions
    {
        public DocumentCapability InlinePictures { get; set; }

        public DocumentCapability FloatingObjects { get; set; }
    }

    public class RichEditControlOptions
    {
        public DocumentCapabilitiesOptions DocumentCapabilities { get; } = new DocumentCapabilitiesOptions();
    }
}

namespace DevExpress.Xpf.RichEdit
{
    public class RichEditControl : Control
    {
        public static readonly DependencyProperty ReadOnlyProperty =
            DependencyProperty.Register(nameof(ReadOnly), typeof(bool), typeof(RichEditControl));

        private readonly Stack<byte[]> _undo = new Stack<byte[]>();
        private readonly Stack<byte[]> _redo = new Stack<byte[]>();
        private byte[] _documentBytes = Array.Empty<byte>();

        public bool ReadOnly
        {
            get => (bool)GetValue(ReadOnlyProperty);
            set => SetValue(ReadOnlyProperty, value);
        }

        public RichEditControlOptions Options { get; } = new RichEditControlOptions();

        /// <summary>
        /// Raised whenever the document changes: loaded, edited, undone or redone.
        /// </summary>
        public event EventHandler ContentChanged;

        public bool ShowCaretInReadOnly { get; set; } = true;

        public AutoSizeMode AutoSizeMode { get; set; }

        public Document Document { get; } = new Document();

        public ScrollBar VerticalScrollBar { get; } = new ScrollBar { Orientation = Orientation.Vertical };

        /// <summary>
        /// The document as bytes (RTF/OpenXml as given); setting it replaces the document and
        /// clears undo.
        /// </summary>
        public byte[] OpenDocumentBytes
        {
            get => _documentBytes;
            set
            {
                _documentBytes = value ?? Array.Empty<byte>();
                ClearUndo();
                ContentChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Changes the document as an edit the user can undo (refused while read-only).
        /// </summary>
        public void Edit(byte[] documentBytes)
        {
            if (ReadOnly) return;
            _undo.Push(_documentBytes);
            _redo.Clear();
            _documentBytes = documentBytes ?? Array.Empty<byte>();
            ContentChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool CanUndo => _undo.Count > 0;

        public bool CanRedo => _redo.Count > 0;

        public void Undo()
        {
            if (!CanUndo) return;
            _redo.Push(_documentBytes);
            _documentBytes = _undo.Pop();
            ContentChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Redo()
        {
            if (!CanRedo) return;
            _undo.Push(_documentBytes);
            _documentBytes = _redo.Pop();
            ContentChanged?.Invoke(this, EventArgs.Empty);
        }

        public void ClearUndo()
        {
            _undo.Clear();
            _redo.Clear();
        }
    }

    /// <summary>
    /// A command of the editor's tool bar; its parameter is the RichEditControl it acts on.
    /// </summary>
    public class RichEditCommand : ICommand
    {
        private readonly Action<RichEditControl> _execute;

        public RichEditCommand(Action<RichEditControl> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => parameter is RichEditControl control && !control.ReadOnly;

        public void Execute(object parameter)
        {
            if (parameter is RichEditControl control && !control.ReadOnly) _execute(control);
        }
    }

    /// <summary>
    /// The tool bar commands of a rich edit control (bound with the control as parameter). Undo and
    /// redo act on the document; the formatting commands have no document model to change here.
    /// </summary>
    public class RichEditUICommand
    {
        public ICommand EditUndo { get; } = new RichEditCommand(c => c.Undo());

        public ICommand EditRedo { get; } = new RichEditCommand(c => c.Redo());

        public ICommand FormatFontName { get; } = new RichEditCommand(c => { });

        public ICommand FormatFontSize { get; } = new RichEditCommand(c => { });

        public ICommand FormatBulletedList { get; } = new RichEditCommand(c => { });

        public ICommand FormatMultilevelList { get; } = new RichEditCommand(c => { });

        public ICommand FormatNumberingList { get; } = new RichEditCommand(c => { });

        public ICommand FormatFontBold { get; } = new RichEditCommand(c => { });

        public ICommand FormatFontItalic { get; } = new RichEditCommand(c => { });

        public ICommand FormatFontUnderline { get; } = new RichEditCommand(c => { });

        public ICommand FormatFontStrikeout { get; } = new RichEditCommand(c => { });
    }
}
