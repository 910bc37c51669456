/*
 * Sealed client message listing subcontractors in one comparison whose results were calculated;
 * the comparison id and the id array are fixed in the constructor.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class SubcontractorResultsCalculatedClientMessage : ClientMessageBase
    {
        public SubcontractorResultsCalculatedClientMessage(Guid subcontractorComparisonId, Guid[] updatedSubcontractorIds)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            UpdatedSubcontractorIds = updatedSubcontractorIds;
        }

        /// <summary>
        /// Gets the subcontractor scope resource comparison id (not the inner resource).
        /// </summary>
        public Guid SubcontractorComparisonId { get; }

        /// <summary>
        /// Subcontractor ids, not the comparison id; the array is kept as passed, so changes the
        /// sender makes to it later show through.
        /// </summary>
        public Guid[] UpdatedSubcontractorIds { get; }
    }
}
