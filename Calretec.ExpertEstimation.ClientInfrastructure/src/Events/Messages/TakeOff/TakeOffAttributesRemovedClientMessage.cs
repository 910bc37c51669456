/*
 * Message naming a take-off set and the ids of attributes removed from it; the sequence is stored
 * as passed, so a deferred query is evaluated again on every enumeration.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff
{
    public class TakeOffAttributesRemovedClientMessage : ClientMessageBase
    {
        public TakeOffAttributesRemovedClientMessage(Guid takeOffSetId, IEnumerable<Guid> removedAttributeIds)
        {
            TakeOffSetId = takeOffSetId;
            RemovedAttributeIds = removedAttributeIds;
        }

        public Guid TakeOffSetId { get; set; }

        public IEnumerable<Guid> RemovedAttributeIds { get; set; }
    }
}
