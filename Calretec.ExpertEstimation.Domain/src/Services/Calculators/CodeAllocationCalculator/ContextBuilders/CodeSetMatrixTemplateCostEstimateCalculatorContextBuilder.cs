/*
 * Builds the context for one matrix item's cost estimate template. The estimate, its calculation
 * result and the code usage accumulators all come from the matrix item context. Alongside them it
 * exposes a lazy sequence of factories, one per usable line result. Each factory calls the
 * injected line builder's Build, passing the shared contexts, this estimate context, the matched
 * line and its result.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public class CodeSetMatrixTemplateCostEstimateCalculatorContextBuilder : ICodeSetMatrixTemplateCostEstimateCalculatorContextBuilder
    {
        /// <summary>
        /// Supplies the line-level factory. Its Build method group is passed as a delegate, so
        /// every line context is created by that builder.
        /// </summary>
        private readonly ICodeSetMatrixTemplateCostEstimateLineCalculatorContextBuilder
            _codeSetMatrixTemplateCostEstimateLineCalculatorContextBuilder;
        public CodeSetMatrixTemplateCostEstimateCalculatorContextBuilder(
            ICodeSetMatrixTemplateCostEstimateLineCalculatorContextBuilder codeSetMatrixTemplateCostEstimateLineCalculatorContextBuilder)
        {
            _codeSetMatrixTemplateCostEstimateLineCalculatorContextBuilder =
                codeSetMatrixTemplateCostEstimateLineCalculatorContextBuilder;
        }
        /// <summary>
        /// Returns a fresh context per call. No state is kept here apart from the injected line
        /// builder.
        /// </summary>
        public ICodeSetMatrixTemplateCostEstimateCalculatorContext Build(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetMatrixItemCalculatorContext matrixItemTemplateContext)
        {
            return new CodeSetMatrixTemplateCostEstimateCalculatorContext(context, itemContext, matrixItemTemplateContext,
                _codeSetMatrixTemplateCostEstimateLineCalculatorContextBuilder.Build);
        }
        /// <summary>
        /// Holds estimate-level data shared by all of its line contexts. It passes itself to the
        /// line builder so each line can reach the estimate and its usage accumulators.
        /// </summary>
        private class CodeSetMatrixTemplateCostEstimateCalculatorContext : ICodeSetMatrixTemplateCostEstimateCalculatorContext
        {
            public CodeSetMatrixTemplateCostEstimateCalculatorContext(
                ICodeSetResourceUsageCalculatorContext context,
                ICodeSetScheduleItemCalculatorContext itemContext,
                ICodeSetMatrixItemCalculatorContext matrixItemContext,
                Func<ICodeSetResourceUsageCalculatorContext, ICodeSetScheduleItemCalculatorContext, ICodeSetMatrixItemCalculatorContext, ICodeSetMatrixTemplateCostEstimateCalculatorContext, ICostEstimateLine, ICostEstimateLineCalculationResult, ICodeSetCostEstimateLineCalculatorContext> costEstimateLineContextBuild)
            {
                CostEstimate =
                    matrixItemContext.MatrixCostEstimateTemplate.CostEstimate;
                CostEstimateCalculationResult = matrixItemContext.MatrixItemCalculationResult
                    .CostEstimateCalculationResult;
                // This is the same dictionary instance the matrix item context holds, not a copy.
                // Line contexts read it when they wrap these accumulators.
                CostEstimateUsagesByCodeId = matrixItemContext.CodeAllocationValuesByCodeId;
                // Maps line numbers to estimate lines so each line result can be matched to its
                // line in one lookup.
                var costEstimateLineByLineNumber =
                    CostEstimate.Lines.ToDictionaryWithCapacity(l => l.LineNumber, l => l);
                CostEstimateLineContexts =
                    CostEstimateCalculationResult.LineResults
                        .Where(lineResult => !lineResult.IsExcluded && lineResult.ResourceQuantity.HasValue)
                        .Select(lineResult =>
                            new {lineResult, costEstimateLine = costEstimateLineByLineNumber.GetValueOrDefault(lineResult.LineNumber)})
                        .Where(a => a.costEstimateLine != null)
                        .Select(a => (Func<ICodeSetCostEstimateLineCalculatorContext>)(() => costEstimateLineContextBuild(context, itemContext,
                            matrixItemContext, this, a.costEstimateLine, a.lineResult)));
            }
            public Dictionary<Guid, ICodeAllocationValueAccumulator> CostEstimateUsagesByCodeId { get; }
            public ICostEstimate CostEstimate { get; }
            public ICostEstimateCalculationResult CostEstimateCalculationResult { get; }
            public IEnumerable<Func<ICodeSetCostEstimateLineCalculatorContext>> CostEstimateLineContexts { get; }
        }
    }
}
