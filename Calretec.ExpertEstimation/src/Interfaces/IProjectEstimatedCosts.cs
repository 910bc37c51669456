using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Project totals. Several of the sums are set through their own setters, so nothing here keeps
    /// them consistent with their parts.
    /// </summary>
    public interface IProjectEstimatedCosts : IGetPersisted
    {
        decimal DirectTotal { get; set; }

        /// <summary>
        /// Direct Total + Escalation Total
        /// </summary>
        decimal DirectTotalIncludingEscalation { get; set; }

        decimal DirectAnticipatedTotal { get; set; }

        /// <summary>
        /// Direct Total + Direct Anticipated Total
        /// </summary>
        decimal DirectTotalIncludingAnticipated { get; set; }

        decimal OverheadTotal { get; set; }

        /// <summary>
        /// Overhead Total + Escalation Total
        /// </summary>
        decimal OverheadTotalIncludingEscalation { get; set; }

        /// <summary>
        /// Overhead Total + Overhead Anticipated Total
        /// </summary>
        decimal OverheadTotalIncludingAnticipated { get; set; }
        decimal OverheadAnticipatedTotal { get; set; }
        decimal RiskAndOpportunitiesTotal { get; set; }
        decimal PremarginAdjustmentsTotal { get; set; }

        /// <summary>
        /// Costs broken down by each resource type.
        /// </summary>
        IDictionary<ResourceType, ResourceTypeEstimatedCosts> ResourceTypeCosts { get; set; }

        IReadOnlyResourceUsage ResourceUsage { get; set; }
        MatrixItemUsage MatrixItemUsage { get; set; }

        /// <summary>
        /// These totals split into the part that comes from resources with sell rates and the part
        /// that comes from resources without them.
        /// </summary>
        decimal DirectTotalFromResourcesWithSellRates { get; }
        decimal DirectTotalFromResourcesWithoutSellRates { get; }
        decimal OverheadTotalFromResourcesWithSellRates { get; }
        decimal OverheadTotalFromResourcesWithoutSellRates { get; }
        decimal DirectEscalationTotal { get; }
        decimal OverheadEscalationTotal { get; }
        decimal TotalEscalation { get; }
        decimal Subtotal { get; }

        /// <summary>
        /// Total over all rate types.
        /// </summary>
        decimal Total { get; }

        /// <summary>
        /// TotalWithSell and TotalWithoutSell split Total the same way.
        /// </summary>
        decimal TotalWithSell { get; }
        decimal TotalWithoutSell { get; }

        /// <summary>
        /// Total + Escalation Total
        /// </summary>
        decimal TotalIncludingEscalation { get; }

        /// <summary>
        /// Total + Direct Anticipated Total + Overhead Anticipated Total
        /// </summary>
        decimal TotalIncludingAnticipated { get; }
    }
}
