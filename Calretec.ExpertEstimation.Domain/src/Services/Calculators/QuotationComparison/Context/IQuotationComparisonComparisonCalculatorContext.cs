/*
 * Narrows the run context to one quotation comparison. It carries that comparison's calculation
 * model, its single result and comparison resources keyed by id, plus the independent cost
 * estimates by quoter id, which the run context also exposes under the same name and type.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
using Calretec.ExpertEstimation.Models.Calculation.QuotationComparison;
using Calretec.ExpertEstimation.Services.Calculators.QuotationComparison;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context
{
    public interface IQuotationComparisonComparisonCalculatorContext : IQuotationComparisonCalculationContextBase, IQuotationComparisonSharedCalculationContextBase
    {
        QuotationComparisonCalculationModel QuotationComparisonCalculationModel { get; } 
        IQuotationComparisonCalculationResultDomainModel Result { get; }
        Dictionary<Guid, QuotationComparisonResourceCalculationModel> ComparisonResourcesById { get; }
        Dictionary<Guid, ICostEstimateDomainModel> IndependentCostEstimateByQuoterId { get; }
    }
}
