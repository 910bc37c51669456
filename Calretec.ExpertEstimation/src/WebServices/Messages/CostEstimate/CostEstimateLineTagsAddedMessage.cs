/*
 * Carries a project id plus a map from tag string to an integer, in a form both protobuf-net and
 * DataContractSerializer can handle.
 */
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostEstimate
{
    [ProtoContract]
    [DataContract]
    public sealed class CostEstimateLineTagsAddedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// The public setter lets callers swap in their own dictionary, and each tag key appears at
        /// most once.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<string, int> Tags { get; set; } = new Dictionary<string, int>();

        public CostEstimateLineTagsAddedMessage() : base(System.Guid.Empty)
        {
        }

        public CostEstimateLineTagsAddedMessage(System.Guid projectId) : base(projectId)
        {
        }
    }
}
