/*
 * Message listing the ids whose item note contents changed; the array is set once in the
 * constructor through a private setter.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ItemNotes
{
    public class ItemNoteContentsUpdatedClientMessage : ClientMessageBase
    {
        public Guid[] UpdatedIds { get; private set; }

        public ItemNoteContentsUpdatedClientMessage(Guid[] updatedIds)
        {
            UpdatedIds = updatedIds;
        }
    }
}
