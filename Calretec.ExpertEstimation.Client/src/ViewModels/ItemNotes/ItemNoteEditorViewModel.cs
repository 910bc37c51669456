using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Enums.ItemNotes;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ItemNotes
{
    /// <summary>
    /// Popup editing the rich-text content of one item note in a window of its own. Saving sends
    /// the edited text through the update strategy registered for ItemNoteFields.NoteContent, in
    /// the lock scope of the screen that opened it, as the notes panel does.
    /// </summary>
    public class ItemNoteEditorViewModel : PopupViewModel
    {
        private readonly IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> _updateStrategies;
        private string _noteContent;

        public ItemNoteEditorViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> updateStrategies, ItemNoteViewModel note, Guid triggeredLockScope)
            : base(clientEventBroker, securityProvider)
        {
            _updateStrategies = updateStrategies;
            Note = note;
            SetLockScope(triggeredLockScope);
            DisplayName = note.Title;
            _noteContent = note.Content;
        }

        public ItemNoteViewModel Note { get; }

        /// <summary>
        /// The edited content (RTF); saving is offered once it differs from the note's stored content.
        /// </summary>
        public string NoteContent
        {
            get => _noteContent;
            set
            {
                if (string.Equals(_noteContent, value, StringComparison.Ordinal)) return;
                _noteContent = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(CanSaveChanges));
            }
        }

        public bool CanSaveChanges => !IsReadOnly && !string.Equals(NoteContent, Note.Content, StringComparison.Ordinal);

        public override void PopulateData()
        {
            IsReady = true;
        }

        public IResult SaveChanges()
        {
            var updateStrategy = _updateStrategies.FirstOrDefault(m =>
                m.Metadata.FieldType == typeof(ItemNoteFields) && m.Metadata.Field.HasFlag(ItemNoteFields.NoteContent));
            if (updateStrategy == null)
            {
                throw new ExpertEstimationException($@"Update Strategy not found for property {ItemNoteFields.NoteContent}");
            }

            updateStrategy.Value.Execute(LockScope, new object[] { Note }, ItemNoteFields.NoteContent, new object[] { NoteContent }, new object[] { Note.Content });
            Note.NotifyOfPropertyChange(null);
            CompletedSuccessfully = true;
            return Close.Screen(this);
        }

        public void Cancel()
        {
            TryClose(false);
        }
    }
}
