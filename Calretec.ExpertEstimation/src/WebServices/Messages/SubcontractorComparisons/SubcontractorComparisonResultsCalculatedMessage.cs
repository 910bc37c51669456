/*
 * Carries the calculated results of subcontractor comparisons for a project as an array of DTOs,
 * serialized by both DataContract and protobuf-net.
 */
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorComparisonResultsCalculatedMessage : ProjectScopedMessage
    {
        private SubcontractorComparisonResultsCalculatedMessage() : base(Guid.Empty) { }

        public SubcontractorComparisonResultsCalculatedMessage(Guid projectId, SubcontractorComparisonCalculatedDto[] subcontractorComparisonsCalculated) : base(projectId)
        {
            // No null check: a null argument is stored as given, replacing the empty-array default
            // that the private constructor leaves.
            SubcontractorComparisonsCalculated = subcontractorComparisonsCalculated;
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public SubcontractorComparisonCalculatedDto[] SubcontractorComparisonsCalculated { get; private set; }    = Array.Empty<SubcontractorComparisonCalculatedDto>();
    }
}
