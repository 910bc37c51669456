/*
 * Adds project messages to a quoter's calculation for several conditions. Each method takes the
 * quoter context, and two also take the allocated percentage total and a cost estimate result.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison
{
    public interface IQuotationComparisonCalculatorProjectMessageGenerator : IAmAQuotationComparisonCalculatorDependency
    {
        /// <summary>
        /// The total is a nullable decimal, so implementations must cope with null. The above-one
        /// and under-one methods share the same parameters.
        /// </summary>
        void AddTotalPercentageAllocatedAboveOneProjectMessage(IQuotationComparisonQuoterCalculationContext quoterContext, decimal? totalPercentageAllocated, CostEstimateCalculationResult costEstimateCalculationResult);
        void AddTotalPercentageAllocatedUnderOneProjectMessage(IQuotationComparisonQuoterCalculationContext quoterContext, decimal? totalPercentageAllocated, CostEstimateCalculationResult costEstimateCalculationResult);
        void AddReconfirmationProjectMessage(IQuotationComparisonQuoterCalculationContext quoterContext);
        void AddFactoredQuantityZeroProjectMessage(IQuotationComparisonQuoterCalculationContext quoterContext);
        void AddCalculatedRateZeroProjectMessage(IQuotationComparisonQuoterCalculationContext quoterContext);
    }
}
