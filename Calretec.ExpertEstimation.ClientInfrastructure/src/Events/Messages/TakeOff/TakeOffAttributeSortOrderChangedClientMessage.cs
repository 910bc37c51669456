/*
 * Message naming a take-off set and one of its attributes by Guid, with the attribute's new
 * integer sort order; all three values stay publicly settable.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff
{
    public class TakeOffAttributeSortOrderChangedClientMessage : ClientMessageBase
    {
        public TakeOffAttributeSortOrderChangedClientMessage(Guid takeOffSetId, Guid attributeId, int sortOrder)
        {
            TakeOffSetId = takeOffSetId;
            AttributeId = attributeId;
            SortOrder = sortOrder;
        }

        public Guid TakeOffSetId { get; set; }

        public Guid AttributeId { get; set; }

        public int SortOrder { get; set; }
    }
}
