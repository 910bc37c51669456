/*
 * Sealed message pairing a comparison Guid with the SubcontractorComparisonFields value that
 * changed; both are get-only, so neither can be altered after construction.
 */
using System;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class SubcontractorComparisonFieldChangedClientMessage : ClientMessageBase
    {
        public Guid SubcontractorComparisonId { get; }

        public SubcontractorComparisonFields Field { get; }

        public SubcontractorComparisonFieldChangedClientMessage(Guid subcontractorComparisonId, SubcontractorComparisonFields field)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            Field = field;
        }
    }
}
