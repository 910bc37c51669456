/*
 * Adapts a quoter's independent cost estimate into the general cost-estimate calculation context,
 * so cost-estimate calculation can run inside a quotation comparison. Build combines the quoter
 * context's Id, variables, calculated resources, project messages and matrix results with the
 * translated estimate's lines and the line results already computed for that estimate. The
 * estimate's mode and what it represents come from the quoter's independent cost estimate.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Domain.Entities;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.ContextBuilders
{
    public class QuotationComparisonIndependentCostEstimateContextBuilder : IQuotationComparisonIndependentCostEstimateContextBuilder, IAmAQuotationComparisonCalculatorDependency
    {
        public CostEstimateCalculationContext Build(
            IQuotationComparisonQuoterCalculationContext quoterContext,
            CostEstimateCalculationResult costEstimateResult,
            ICostEstimate translatedCostEstimate)
        {
            // Lines are indexed by LineNumber so the context can look a line up by its number; for
            // example, lines numbered 10, 20 and 30 give keys 10, 20 and 30.
            Dictionary<int, ICostEstimateLine> costEstimateLinesByLineNumber =
                translatedCostEstimate.Lines.ToDictionaryWithCapacity(line => line.LineNumber, line => line);
            // The literal 1 and the two nulls are the same for every quoter, the message source is
            // fixed to QuotationComparison, and a new formula executor is created on every call.
            return new CostEstimateCalculationContext(quoterContext.Quoter.Id,
                                                    quoterContext.Variables,
                                                    quoterContext.CalculatedResourcesById,
                                                    quoterContext.QuotationComparisonCalculationModel.Name,
                                                    1,
                                                    null,
                                                    null,
                                                    costEstimateLinesByLineNumber,
                                                    costEstimateResult.LineResults,
                                                    ProjectMessageSource.QuotationComparison,
                                                    new CostEstimateLineFormulaExecutor(),
                                                    quoterContext.IndependentCostEstimate.Mode,
                                                    quoterContext.IndependentCostEstimate.EstimateRepresents,
                                                    quoterContext.ProjectMessages,
                                                    quoterContext.MatrixItemResultsByMatrixName);
        }
    }
}
