/*
 * Cost figures for one resource type within a save point. Direct and overhead costs each have
 * nullable with-sell-rate and without-sell-rate parts plus a non-nullable total, while the risk
 * and pre-margin totals are nullable.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    public interface ISavePointResourceTypeEstimatedCostsResults : IGetPersisted
    {
        ResourceType Type { get; }
        decimal? DirectTotalWithSellRates { get; }
        decimal? DirectTotalWithoutSellRates { get; }
        decimal DirectTotal { get; }
        decimal? OverheadTotalWithSellRates { get; }
        decimal? OverheadTotalWithoutSellRates { get; }
        decimal OverheadTotal { get; }
        decimal? RiskAndOpportunitiesTotal { get; }
        decimal? PremarginAdjustmentsTotal { get; }
    }
}
