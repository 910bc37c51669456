/*
 * Holds project-wide estimated cost figures. Callers set direct, overhead, risk-and-opportunity
 * and premargin adjustment totals. Read-only totals are split by sell rate and escalation,
 * alongside per-resource-type overhead figures.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Enums;

    public interface ICodeSetProjectEstimatedCostsContext
    {
        /// <summary>
        /// Six totals are settable. Every other decimal here is get-only, so writers can only
        /// assign these six.
        /// </summary>
        decimal DirectTotal { get; set; }
        decimal DirectTotalIncludingEscalation { get; set; }
        decimal OverheadTotal { get; set; }
        decimal OverheadTotalIncludingEscalation { get; set; }
        decimal RiskAndOpportunitiesTotal { get; set; }
        decimal PremarginAdjustmentsTotal { get; set; }
        decimal DirectTotalFromResourcesWithSellRates { get; }
        decimal DirectTotalFromResourcesWithoutSellRates { get; }
        decimal OverheadTotalFromResourcesWithSellRates { get; }
        decimal OverheadTotalFromResourcesWithoutSellRates { get; }
        decimal DirectEscalationTotal { get; }
        decimal OverheadEscalationTotal { get; }
        decimal TotalEscalation { get; }
        decimal Subtotal { get; }
        decimal Total { get; }
        decimal TotalWithSell { get; }
        decimal TotalWithoutSell { get; }
        decimal TotalIncludingEscalation { get; }

        /// <summary>
        /// Keyed by ResourceType. Each value exposes nullable overhead totals, so readers must
        /// handle null.
        /// </summary>
        IDictionary<ResourceType, ICodeSetResourceTypeEstimatedCostsContext> ResourceTypeEstimatedCosts { get; }
    }
}
