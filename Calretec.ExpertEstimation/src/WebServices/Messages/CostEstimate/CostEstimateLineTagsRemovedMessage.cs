/*
 * Has the same shape as the added-tags message: a project id and a map from tag string to integer,
 * serializable by protobuf-net and DataContract.
 */
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostEstimate
{
    [ProtoContract]
    [DataContract]
    public sealed class CostEstimateLineTagsRemovedMessage : ProjectScopedMessage
    {
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<string, int> Tags { get; set; } = new Dictionary<string, int>();

        /// <summary>
        /// protobuf-net creates instances through this parameterless constructor, so the tag map
        /// starts empty before incoming entries replace it.
        /// </summary>
        public CostEstimateLineTagsRemovedMessage() : base(System.Guid.Empty)
        {
        }

        public CostEstimateLineTagsRemovedMessage(System.Guid projectId) : base(projectId)
        {
        }
    }
}
