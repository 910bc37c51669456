/*
 * Message listing the item ids whose note links changed; the array is assigned in the constructor
 * and cannot be set from outside.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ItemNotes
{
    public class ItemNoteLinksChangedClientMessage : ClientMessageBase
    {
        public Guid[] ItemIdsUpdated { get; private set; }

        public ItemNoteLinksChangedClientMessage(Guid[] itemIdsUpdated)
        {
            ItemIdsUpdated = itemIdsUpdated;
        }
    }
}
