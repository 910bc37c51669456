/*
 * Carries a project id and a set of item ids, serializable by both protobuf-net and
 * DataContractSerializer.
 */
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostEstimate
{
    [ProtoContract]
    [DataContract]
    public sealed class CostEstimateGlobalDefinesUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// OverwriteList makes protobuf-net replace the initial empty set rather than add to it,
        /// and duplicate ids collapse because it is a set.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public HashSet<Guid> UpdatedItemIds { get; private set; } = new HashSet<Guid>();

        public CostEstimateGlobalDefinesUpdatedMessage() : base(Guid.Empty)
        {
        }

        public CostEstimateGlobalDefinesUpdatedMessage(Guid projectId, HashSet<Guid> updatedItemIds) : base(projectId)
        {
            UpdatedItemIds = updatedItemIds;
        }
    }
}
