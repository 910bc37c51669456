/*
 * Builds a cost estimate calculation context for a quoter from the quoter context, a cost estimate
 * calculation result and a translated cost estimate. Unlike the other builders, it returns a
 * concrete CostEstimateCalculationContext rather than an interface.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Domain.Entities;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.ContextBuilders
{
    public interface IQuotationComparisonIndependentCostEstimateContextBuilder : IAmAQuotationComparisonCalculatorDependency
    {
        CostEstimateCalculationContext Build(IQuotationComparisonQuoterCalculationContext quoterContext, CostEstimateCalculationResult costEstimateResult, ICostEstimate translatedCostEstimate);
    }
}
