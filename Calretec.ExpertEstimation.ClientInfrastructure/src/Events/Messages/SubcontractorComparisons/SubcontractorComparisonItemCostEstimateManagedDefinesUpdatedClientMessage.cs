/*
 * Sealed message addressing one item inside one subcontractor within one comparison by three
 * Guids, and carrying that item's ManagedDefineListDto.
 */
using System;
using Calretec.ExpertEstimation.Dtos.CostEstimates;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class SubcontractorComparisonItemCostEstimateManagedDefinesUpdatedClientMessage : ClientMessageBase
    {
        public Guid SubcontractorComparisonId { get; }
        public Guid SubcontractorId { get; }
        public Guid SubcontractorItemId { get; }
        public ManagedDefineListDto ManagedDefines { get; }

        /// <summary>
        /// Ids run from outer to inner, comparison, subcontractor, then item, and share one type,
        /// so swapped arguments still compile; all four values are get-only and the list is stored
        /// as passed, without a null check.
        /// </summary>
        public SubcontractorComparisonItemCostEstimateManagedDefinesUpdatedClientMessage(Guid subcontractorComparisonId, Guid subcontractorId, Guid subcontractorItemId,
            ManagedDefineListDto managedDefines)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
            SubcontractorItemId = subcontractorItemId;
            ManagedDefines = managedDefines;
        }
    }
}
