/*
 * Message listing the ids whose item note titles changed, held in a privately settable array that
 * the constructor assigns.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ItemNotes
{
    public class ItemNoteTitlesUpdatedClientMessage : ClientMessageBase
    {
        public Guid[] UpdatedIds { get; private set; }

        public ItemNoteTitlesUpdatedClientMessage(Guid[] updatedIds)
        {
            UpdatedIds = updatedIds;
        }
    }
}
