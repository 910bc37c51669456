/*
 * Reports, for one project, which resource a cost estimate line now uses; a null resource id means
 * the line has none.
 */
using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostEstimate
{
    /// <summary>
    /// Tells clients that a cost estimate line now uses another resource (or none).
    /// </summary>
    [DataContract, ProtoContract]
    public sealed class CostEstimateLineResourceChangedMessage : ProjectScopedMessage
    {
        [DataMember, ProtoMember(1)]
        public Guid CostEstimateLineId { get; set; }

        /// <summary>
        /// Nullable so that a line cleared of its resource can be reported; protobuf-net writes no
        /// tag 2 when the value is null.
        /// </summary>
        [DataMember, ProtoMember(2)]
        public Guid? ResourceId { get; set; }

        public CostEstimateLineResourceChangedMessage()
            : base(Guid.Empty)
        { }

        public CostEstimateLineResourceChangedMessage(Guid projectId, Guid costEstimateLineId, Guid? resourceId)
            : base(projectId)
        {
            CostEstimateLineId = costEstimateLineId;
            ResourceId = resourceId;
        }
    }
}
