/*
 * Message naming a take-off set and one of its attributes by Guid, with that attribute's new
 * description; every value set by the constructor stays publicly settable afterwards.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff
{
    public class TakeOffAttributeDescriptionChangedClientMessage : ClientMessageBase
    {
        public TakeOffAttributeDescriptionChangedClientMessage(Guid takeOffSetId, Guid attributeId, string description)
        {
            TakeOffSetId = takeOffSetId;
            AttributeId = attributeId;
            Description = description;
        }

        public Guid TakeOffSetId { get; set; }

        public Guid AttributeId { get; set; }

        public string Description { get; set; }
    }
}
