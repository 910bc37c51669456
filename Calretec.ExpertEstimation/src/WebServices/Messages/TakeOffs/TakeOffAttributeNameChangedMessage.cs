/*
 * Carries a take-off attribute's new name for one project, together with the attribute id.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffAttributeNameChangedMessage : ProjectScopedMessage
    {
        public TakeOffAttributeNameChangedMessage() : base(Guid.Empty)
        {
            ;
        }

        /// <summary>
        /// Assigns the id and the name once; both setters are private.
        /// </summary>
        public TakeOffAttributeNameChangedMessage(Guid projectId, Guid takeOffAttributeId, string name) : base(projectId)
        {
            TakeOffAttributeId = takeOffAttributeId;
            Name = name;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid TakeOffAttributeId { get; private set; }

        /// <summary>
        /// Travels as tag 2 for protobuf-net. The data-contract serializer uses the property name,
        /// Name, because the DataMember gives none.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public string Name { get; private set; }
    }
}
