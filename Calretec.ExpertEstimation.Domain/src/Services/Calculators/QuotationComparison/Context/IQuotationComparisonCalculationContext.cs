/*
 * Top-level context for a quotation comparison run. It holds the comparisons to calculate, the
 * current and previous results, and independent cost estimates keyed by quoter id.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
using Calretec.ExpertEstimation.Models.Calculation.QuotationComparison;
using Calretec.ExpertEstimation.Services.Calculators.QuotationComparison;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context
{
    public interface IQuotationComparisonCalculationContext : IQuotationComparisonCalculationContextBase, IQuotationComparisonSharedCalculationContextBase
    {
        IEnumerable<IQuotationComparisonCalculationResultDomainModel> Results { get; }
        IEnumerable<IQuotationComparisonCalculationResultDomainModel> PreviousResults { get; }
        IEnumerable<QuotationComparisonCalculationModel> QuotationComparisons { get; }
        Dictionary<Guid, ICostEstimateDomainModel> IndependentCostEstimateByQuoterId { get; }
        /// <summary>
        /// Results is exposed only as IEnumerable, so new results are added through AddResult
        /// rather than through the collection itself.
        /// </summary>
        void AddResult(IQuotationComparisonCalculationResultDomainModel newResult);
    }
}
