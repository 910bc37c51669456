/*
 * Scoped message giving the newly selected item note id. The id is nullable, so a sender can pass
 * null instead of an id.
 */
using Caliburn.Micro;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ItemNotes
{
    public class SelectedItemNoteChangedClientMessage : ScopedClientMessageBase
    {
        public Guid? SelectedItemNoteId { get; private set; }

        public SelectedItemNoteChangedClientMessage(Guid scopeId, Guid? selectedItemNoteId)
            : base(scopeId) 
        {
            SelectedItemNoteId = selectedItemNoteId;
        }
    }
}
