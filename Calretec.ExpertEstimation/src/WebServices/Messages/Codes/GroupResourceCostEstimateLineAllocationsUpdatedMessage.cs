/*
 * Reports updated group-resource cost-estimate line allocations for one code set of a project.
 * Each entry carries the line allocations for one code, and the code-set id travels as protobuf
 * field 2.
 */
using Calretec.ExpertEstimation.Dtos.Codes;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    [DataContract]
    [ProtoContract]
    public sealed class GroupResourceCostEstimateLineAllocationsUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// OverwriteList makes protobuf-net replace the initializer's list instead of appending the
        /// decoded entries to it.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<GroupResourceCostEstimateLineAllocationsForCodeDto> LineAllocationsPerCode { get; set; } = new List<GroupResourceCostEstimateLineAllocationsForCodeDto>();

        public GroupResourceCostEstimateLineAllocationsUpdatedMessage() : base(Guid.Empty) { }

        public GroupResourceCostEstimateLineAllocationsUpdatedMessage(
            Guid projectId,
            Guid codeSetId,
            GroupResourceCostEstimateLineAllocationsForCodeDto[] lineAllocationsPerCode) : base(projectId)
        {
            CodeSetId = codeSetId;
            // Copies the array, so later edits by the caller to the array do not affect the
            // message.
            LineAllocationsPerCode = lineAllocationsPerCode.ToList();
        }

        [DataMember]
        [ProtoMember(2)]
        public Guid CodeSetId { get; set; }
    }
}
