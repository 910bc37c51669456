/*
 * Carries the new sort position of one take-off attribute in a project, as an attribute id and an
 * integer order.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffAttributeSortOrderChangedMessage : ProjectScopedMessage
    {
        public TakeOffAttributeSortOrderChangedMessage() : base(Guid.Empty)
        {
            ;
        }

        /// <summary>
        /// The sort order is taken as given; negative or duplicate values are not rejected here.
        /// </summary>
        public TakeOffAttributeSortOrderChangedMessage(Guid projectId, Guid takeOffAttributeId, int sortOrder) : base(projectId)
        {
            TakeOffAttributeId = takeOffAttributeId;
            SortOrder = sortOrder;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid TakeOffAttributeId { get; private set; }

        /// <summary>
        /// A plain int, so the full Int32 range passes through unchanged.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public int SortOrder { get; private set; }
    }
}
