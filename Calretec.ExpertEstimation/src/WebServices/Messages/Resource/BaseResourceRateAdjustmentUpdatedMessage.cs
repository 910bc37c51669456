
/*
 * Project-scoped message carrying updated rate adjustments as a Guid-to-decimal map, tagged for
 * both DataContract and protobuf-net serialization.
 */
using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class BaseResourceRateAdjustmentUpdatedMessage : ProjectScopedMessage
    {
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, decimal> UpdatedRateAdjustmentsById { get; set; } = new Dictionary<Guid, decimal>();

        /// <summary>
        /// Used when a serializer builds the object; it passes Guid.Empty to the base class as the
        /// project id.
        /// </summary>
        public BaseResourceRateAdjustmentUpdatedMessage()
            : base(Guid.Empty)
        { }

        public BaseResourceRateAdjustmentUpdatedMessage(Guid projectId, Dictionary<Guid, decimal> updatedRateAdjustmentsById)
            : base(projectId)
        {
            UpdatedRateAdjustmentsById = updatedRateAdjustmentsById;
        }
    }
}
