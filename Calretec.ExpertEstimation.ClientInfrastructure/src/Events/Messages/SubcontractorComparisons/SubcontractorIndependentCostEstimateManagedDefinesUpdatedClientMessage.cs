using System;

using Calretec.ExpertEstimation.Dtos.CostEstimates;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Carries the new managed define list for one subcontractor inside one comparison, so both ids
    /// are needed to locate the row.
    /// </summary>
    public sealed class SubcontractorIndependentCostEstimateManagedDefinesUpdatedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// Gets the subcontractor scope resource comparison id (not the inner resource).
        /// </summary>
        public Guid SubcontractorComparisonId { get; }

        /// <summary>
        /// Gets the inner resource id (the one hoisted under the subcontractor scope).
        /// </summary>
        public Guid SubcontractorId
        {
            get;
        }

        public ManagedDefineListDto ManagedDefines { get; }

        /// <summary>
        /// The subcontractor id comes first here, but the properties are declared comparison-first,
        /// so callers must match arguments by position with care.
        /// </summary>
        public SubcontractorIndependentCostEstimateManagedDefinesUpdatedClientMessage(Guid subcontractorId, Guid subcontractorComparisonId, ManagedDefineListDto managedDefines)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
            // The list is stored as given and may be null; receivers should check before reading
            // it.
            ManagedDefines = managedDefines;
        }
    }
}
