/*
 * Message carrying the ids of removed notes as a read-only array taken from the constructor.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ItemNotes
{
    public class ItemNotesRemovedClientMessage : ClientMessageBase
    {
        public Guid[] RemovedNoteIds { get; }

        public ItemNotesRemovedClientMessage(Guid[] removedNoteIds)
        {
            RemovedNoteIds = removedNoteIds;
        }
    }
}
