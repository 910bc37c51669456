/*
 * Message naming a take-off set and one of its attributes by Guid, with the attribute's new name;
 * all three values stay publicly settable.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff
{
    public class TakeOffAttributeNameChangedClientMessage : ClientMessageBase
    {
        public TakeOffAttributeNameChangedClientMessage(Guid takeOffSetId, Guid attributeId, string name)
        {
            TakeOffSetId = takeOffSetId;
            AttributeId = attributeId;
            Name = name;
        }

        public Guid TakeOffSetId { get; set; }

        public Guid AttributeId { get; set; }

        public string Name { get; set; }
    }
}
