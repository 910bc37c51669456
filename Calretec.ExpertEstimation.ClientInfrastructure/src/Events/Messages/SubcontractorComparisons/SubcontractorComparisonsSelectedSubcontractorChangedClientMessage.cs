/*
 * Sealed message describing a change of the selected subcontractor within one comparison, carrying
 * both the previously selected and the newly selected subcontractor id.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class SubcontractorComparisonsSelectedSubcontractorChangedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// Argument order is comparison, previous, then new selection; all three are Guids, so
        /// swapping the two subcontractor ids still compiles, and every value is get-only
        /// afterwards.
        /// </summary>
        public SubcontractorComparisonsSelectedSubcontractorChangedClientMessage(Guid subcontractorComparisonId, Guid previousSelectedSubcontractorId, Guid selectedSubcontractorId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            PreviousSelectedSubcontractorId = previousSelectedSubcontractorId;
            SelectedSubcontractorId = selectedSubcontractorId;
        }

        public Guid SubcontractorComparisonId { get; }
        public Guid PreviousSelectedSubcontractorId { get; }
        public Guid SelectedSubcontractorId { get; }
    }
}
