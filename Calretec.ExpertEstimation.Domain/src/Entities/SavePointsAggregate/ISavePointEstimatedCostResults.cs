/*
 * Read-only cost totals stored with a save point. Each total is nullable, so a missing figure
 * stays distinct from zero.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    public interface ISavePointEstimatedCostResults : IGetPersisted
    {
        decimal? DirectTotal { get; }
        decimal? OverheadTotal { get; }
        decimal? RiskAndOpportunitiesTotal { get; }
        decimal? PremarginAdjustmentsTotal { get; }
        decimal? TotalCost { get; }
        /// <summary>
        /// Breaks these totals down by resource type, one entry per type.
        /// </summary>
        IEnumerable<ISavePointResourceTypeEstimatedCostsResults> ResourceTypeResults { get; }
    }
}
