/*
 * Sealed message naming which SubcontractorFields value changed for one subcontractor within one
 * comparison; all three values are get-only after construction.
 */
using System;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class SubcontractorComparisonsSubcontractorFieldChangedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// Argument order is comparison id, subcontractor id, then the field; the two Guids share a
        /// type, so a swap would not be caught by the compiler.
        /// </summary>
        public SubcontractorComparisonsSubcontractorFieldChangedClientMessage(Guid subcontractorComparisonId, Guid subcontractorId, SubcontractorFields field)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
            Field = field;
        }

        public Guid SubcontractorComparisonId { get; }

        public Guid SubcontractorId { get; }

        public SubcontractorFields Field { get; }
    }
}
