/*
 * Reports that one comparison item now points at a different resource, naming the project through
 * the base class, plus the comparison and the item, with the new resource id as payload. All
 * properties have private setters, so only a constructor or a serializer sets them.
 */
using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when the <c>ResourceId</c> value of a <c>SubcontractorComparisonItemDto</c> has changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorComparisonItemResourceChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Private, so callers outside the class must use the constructor that takes all ids; it
        /// passes an empty project id to the base.
        /// </summary>
        private SubcontractorComparisonItemResourceChangedMessage() : base(Guid.Empty) { }

        public SubcontractorComparisonItemResourceChangedMessage(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorComparisonItemId, Guid resourceId) : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorComparisonItemId = subcontractorComparisonItemId;
            ResourceId = resourceId;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid SubcontractorComparisonItemId { get; private set; }

        /// <summary>
        /// Contains the updated <c>ResourceId</c> value of the <c>SubcontractorComparisonItemDto</c>.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public Guid ResourceId { get; private set; }
    }
}
