/*
 * Message with no payload; it signals only that item note link counts were updated.
 */
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ItemNotes
{
    public class ItemNotesLinkCountsUpdatedClientMessage : ClientMessageBase
    {
        public ItemNotesLinkCountsUpdatedClientMessage()
        {
        }
    }
}
