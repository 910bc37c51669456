/*
 * Holds one subcontractor's identity and its quoted and subcontractor totals per item, keyed by
 * item Guid.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.HelperServices.SubcontractorComparison
{
    public interface IDistributeLumpSumValueSubcontractorInformationContext
    {
        /// <summary>
        /// Values are nullable, so an item key can have no total.
        /// </summary>
        Dictionary<Guid, decimal?> QuotedTotalsByItemId { get; }
        Dictionary<Guid, decimal?> SubcontractorTotalsByItemId { get; }
        Guid SubcontractorId { get; }
        string SubcontractorName { get; }
        bool IsSelfPerformingSubcontractor { get; }

    }
}
