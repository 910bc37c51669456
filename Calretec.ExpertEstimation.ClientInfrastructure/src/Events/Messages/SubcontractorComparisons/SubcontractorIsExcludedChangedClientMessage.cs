/*
 * Sealed client message reporting a subcontractor's new excluded state within a comparison, with
 * the comparison id, the subcontractor id and IsExcluded, all get-only. Both ids are Guids, so
 * swapped arguments still compile; the comparison id must come first.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class SubcontractorIsExcludedChangedClientMessage : ClientMessageBase
    {
        public SubcontractorIsExcludedChangedClientMessage(Guid subcontractorComparisonId, Guid subcontractorId, bool isExcluded)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
            IsExcluded = isExcluded;
        }

        public Guid SubcontractorComparisonId { get; }

        public Guid SubcontractorId { get; }

        public bool IsExcluded { get; }
    }
}
