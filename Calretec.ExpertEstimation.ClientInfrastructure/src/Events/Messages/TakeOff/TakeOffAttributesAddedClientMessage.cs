/*
 * Message naming a take-off set and the ids of attributes added to it; the sequence is stored as
 * passed, so a deferred query is evaluated again on every enumeration.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff
{
    public class TakeOffAttributesAddedClientMessage : ClientMessageBase
    {
        public TakeOffAttributesAddedClientMessage(Guid takeOffSetId, IEnumerable<Guid> addedAttributeIds)
        {
            TakeOffSetId = takeOffSetId;
            AddedAttributeIds = addedAttributeIds;
        }

        public Guid TakeOffSetId { get; set; }

        public IEnumerable<Guid> AddedAttributeIds { get; set; }
    }
}
