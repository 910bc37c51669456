/*
 * Code-behind for the project note editor, a rich-text control that stays read-only until an
 * editing message arrives. Messages drive it: one loads the note into the editor, one toggles
 * editing, and one request reads the current content back for saving. The document is exchanged as
 * raw bytes through OpenDocumentBytes in both directions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using DevExpress.Xpf.RichEdit;
using DevExpress.XtraRichEdit;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Note;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Note;

namespace Calretec.ExpertEstimation.Client.Views.Note
{
    /// <summary>
    /// Interaction logic for NoteView.xaml
    /// </summary>
    public partial class NoteView : UserControl,
                                    IHaveLockScope,
                                    IHandle<IsEditingChangedClientMessage>,
                                    IHandle<NoteLoadedViewClientMessage>,
                                    IHandle<GetNoteForSaveClientRequest>
    {
        public NoteView()
        {
            InitializeComponent();

            // Set before the first Loaded, so the note cannot be edited until an
            // IsEditingChangedClientMessage with IsEditing true arrives.
            ProjectNoteEditControl.ReadOnly = true;
            Loaded += NoteViewLoaded;
        }

        public RichEditControl Editor => ProjectNoteEditControl;

        private void NoteViewLoaded(object sender, RoutedEventArgs e)
        {
            // Detached at once so the capability and caret settings are applied on the first load
            // only.
            Loaded -= NoteViewLoaded;

            // disable addition of pics, floating objects, and text boxes
            ProjectNoteEditControl.Options.DocumentCapabilities.InlinePictures = DocumentCapability.Disabled;
            ProjectNoteEditControl.Options.DocumentCapabilities.FloatingObjects = DocumentCapability.Disabled;

            // completely remove the carot (you can still select text as a read-only control, but you don't see a carot)
            ProjectNoteEditControl.ShowCaretInReadOnly = false;
        }

        #region Implementation of IHaveLockScope

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        #endregion

        #region Implementation of IHandle<in IsEditingChangedClientMessage>

        public void Handle(IsEditingChangedClientMessage clientMessage)
        {
            ProjectNoteEditControl.ReadOnly = !clientMessage.IsEditing;

            // Focus on entering edit mode lets the user type at once; on leaving it, the undo
            // history is cleared so edits cannot be undone after the mode change.
            if (clientMessage.IsEditing)
            {
                ProjectNoteEditControl.Focus();
            }
            else
            {
                ProjectNoteEditControl.ClearUndo();
            }
        }

        #endregion

        #region Implementation of IHandle<in NoteLoadedViewClientMessage>

        public void Handle(NoteLoadedViewClientMessage clientMessage)
        {
            // Replaces the whole document with the message's bytes, so any unsaved content in the
            // editor is discarded.
            ProjectNoteEditControl.OpenDocumentBytes = clientMessage.Note;
        }

        #endregion

        #region Implementation of IHandle<in GetNoteForSaveClientRequest>

        public void Handle(GetNoteForSaveClientRequest message)
        {
            // Returns whatever the editor currently holds, including edits not yet saved.
            message.Note = ProjectNoteEditControl.OpenDocumentBytes;
            message.IsHandled = true;
        }

        #endregion
    }
}
