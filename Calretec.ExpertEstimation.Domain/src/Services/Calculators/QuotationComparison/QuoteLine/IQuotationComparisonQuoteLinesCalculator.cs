/*
 * Calculates the quote lines of one quoter into a quoter result model.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.QuoteLine
{
    public interface IQuotationComparisonQuoteLinesCalculator : IAmAQuotationComparisonCalculatorDependency
    {
        /// <summary>
        /// Besides filling the quoter result passed in, it hands a quote total back through the out
        /// parameter, which C# requires it to assign on every normal return.
        /// </summary>
        void Calculate(IQuotationComparisonQuoterCalculationContext quoterContext, CostEstimateCalculationResult costEstimateResult, IQuotationComparisonQuoterCalculationResultDomainModel quoterResult, out decimal quoteTotal);
    }
}
