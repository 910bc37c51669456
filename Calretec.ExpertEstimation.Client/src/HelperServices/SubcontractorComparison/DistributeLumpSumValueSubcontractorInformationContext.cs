/*
 * Holds one subcontractor's per-item totals in a read-only form.
 * GenerateSubcontractorInformationContexts builds it, and proportional strategies read it to
 * weight a lump sum.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.HelperServices.SubcontractorComparison;

public class DistributeLumpSumValueSubcontractorInformationContext : IDistributeLumpSumValueSubcontractorInformationContext
{
    public DistributeLumpSumValueSubcontractorInformationContext(
        Dictionary<Guid, decimal?> quotedTotalsByItemId,
        Dictionary<Guid, decimal?> subcontractorTotalsByItemId,
        Guid subcontractorId,
        string subcontractorName,
        bool isSelfPerformingSubcontractor)
    {
        QuotedTotalsByItemId = quotedTotalsByItemId;
        SubcontractorTotalsByItemId = subcontractorTotalsByItemId;
        SubcontractorId = subcontractorId;
        SubcontractorName = subcontractorName;
        IsSelfPerformingSubcontractor = isSelfPerformingSubcontractor;
    }
    /// <summary>
    /// Keyed by cost schedule item id. Every value is null for a self-performing subcontractor.
    /// </summary>
    public Dictionary<Guid, decimal?> QuotedTotalsByItemId { get; }
    /// <summary>
    /// Keyed the same way, and includes the cost estimate and allocation amounts as well as the
    /// quoted part.
    /// </summary>
    public Dictionary<Guid, decimal?> SubcontractorTotalsByItemId { get; }
    public Guid SubcontractorId { get; }
    public string SubcontractorName { get; }
    public bool IsSelfPerformingSubcontractor { get; }
}
