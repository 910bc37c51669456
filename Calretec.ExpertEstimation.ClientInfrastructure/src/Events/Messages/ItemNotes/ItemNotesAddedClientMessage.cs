/*
 * Message carrying the ids of newly added notes as a read-only array reference taken from the
 * constructor.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ItemNotes
{
    public class ItemNotesAddedClientMessage : ClientMessageBase
    {
        public Guid[] NewNoteIds { get; }

        public ItemNotesAddedClientMessage(Guid[] newNoteIds)
        {
            NewNoteIds = newNoteIds;
        }
    }
}
