/*
 * Context for calculating one quoter within a comparison. It combines the quoter, the comparison
 * model and result, base and calculated resources by id, variables, comparison resources and the
 * quoter's single independent cost estimate.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
using Calretec.ExpertEstimation.Models.Calculation.QuotationComparison;
using Calretec.ExpertEstimation.Services.Calculators.QuotationComparison;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context
{
    public interface IQuotationComparisonQuoterCalculationContext : IQuotationComparisonCalculationContextBase, IQuotationComparisonSharedCalculationContextBase
    {
        IQuotationComparisonQuoterCalculationModel Quoter { get; }
        Dictionary<Guid, IUpdatableBaseResource> BaseResourcesById { get; }
        Dictionary<Guid, IResourceCalculationResultSummary> CalculatedResourcesById { get; }   
        /// <summary>
        /// Unlike the other members declared here, this one has a setter, so the whole map of
        /// matrix results by matrix name can be replaced rather than only edited.
        /// </summary>
        IDictionary<string, IMatrixCalculationResult> MatrixItemResultsByMatrixName { get; set; }
        Variables Variables { get; }
        QuotationComparisonCalculationModel QuotationComparisonCalculationModel { get; }
        Dictionary<Guid, QuotationComparisonResourceCalculationModel> ComparisonResourcesByResourceId { get; }
        IQuotationComparisonCalculationResultDomainModel Result { get; }
        ICostEstimateDomainModel IndependentCostEstimate { get; }
    }
}
