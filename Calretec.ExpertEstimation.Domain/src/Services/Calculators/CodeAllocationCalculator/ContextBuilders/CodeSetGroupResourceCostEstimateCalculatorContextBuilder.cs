/*
 * Creates the context for calculating a group resource's cost estimate within a schedule item, and
 * exposes one deferred factory for each usable estimate line. The builder hands its injected line
 * context builder's Build method to the inner context. The inner context takes the estimate, its
 * calculation result and the code usage dictionary from the group resource context. Line contexts
 * are not built up front: each factory calls the line builder with the usage, item and group
 * contexts, this estimate context, and the matching line and line result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public class CodeSetGroupResourceCostEstimateCalculatorContextBuilder : ICodeSetGroupResourceCostEstimateCalculatorContextBuilder
    {
        /// <summary>
        /// Its Build method is passed on as a delegate, so it runs only when a factory from
        /// CostEstimateLineContexts is invoked.
        /// </summary>
        private readonly ICodeSetGroupResourceCostEstimateLineCalculatorContextBuilder _codeSetGroupResourceCostEstimateLineCalculatorContextBuilder;

        public CodeSetGroupResourceCostEstimateCalculatorContextBuilder(ICodeSetGroupResourceCostEstimateLineCalculatorContextBuilder codeSetGroupResourceCostEstimateLineCalculatorContextBuilder)
        {
            _codeSetGroupResourceCostEstimateLineCalculatorContextBuilder = codeSetGroupResourceCostEstimateLineCalculatorContextBuilder;
        }

        #region Implementation of ICodeSetGroupResourceCostEstimateCalculatorContextBuilder

        public ICodeSetGroupResourceCostEstimateCalculatorContext Build(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetGroupResourceCalculatorContext groupResourceContext)
        {
            return new CodeSetGroupResourceCostEstimateCalculatorContext(
                context,
                itemContext,
                groupResourceContext,
                _codeSetGroupResourceCostEstimateLineCalculatorContextBuilder.Build);
        }

        #endregion // Implementation of ICodeSetGroupResourceCostEstimateCalculatorContextBuilder

        #region Inner Types

        private class CodeSetGroupResourceCostEstimateCalculatorContext :
            ICodeSetGroupResourceCostEstimateCalculatorContext,
            ICodeSetCostEstimateCalculationResultCalculatorContext
        {
            public CodeSetGroupResourceCostEstimateCalculatorContext(
                ICodeSetResourceUsageCalculatorContext context,
                ICodeSetScheduleItemCalculatorContext itemContext,
                ICodeSetGroupResourceCalculatorContext resourceContext,
                Func<ICodeSetResourceUsageCalculatorContext,
                    ICodeSetScheduleItemCalculatorContext,
                    ICodeSetGroupResourceCalculatorContext,
                    ICodeSetGroupResourceCostEstimateCalculatorContext,
                    ICostEstimateLine,
                    ICostEstimateLineCalculationResult,
                    ICodeSetCostEstimateLineCalculatorContext> costEstimateLineContextBuild)
            {
                CostEstimate = resourceContext.Resource.CostEstimate;
                CostEstimateCalculationResult = resourceContext.ResourceResult.CostEstimateCalculationResult;

                // This is the same dictionary object as the group context's allocation values, so
                // accumulation through either reference affects both.
                CostEstimateUsagesByCodeId = resourceContext.CodeAllocationValuesByCodeId;
                // Lines are indexed by LineNumber so each line result can find its line without a
                // scan.
                var costEstimateLineByLineNumber = CostEstimate.Lines.ToDictionaryWithCapacity(l => l.LineNumber, l => l);

                CostEstimateLineContexts = CostEstimateCalculationResult.LineResults
                    .Where(lineResult => !lineResult.IsExcluded && lineResult.ResourceQuantity.HasValue)
                    .Select(lineResult => new
                    {
                        lineResult,
                        costEstimateLine =
                            costEstimateLineByLineNumber.GetValueOrDefault(lineResult.LineNumber)
                    })
                    .Where(a => a.costEstimateLine != null)
                    .Select(a => (Func<ICodeSetCostEstimateLineCalculatorContext>)(() => costEstimateLineContextBuild(context, itemContext, resourceContext, this, a.costEstimateLine, a.lineResult)));
            }

            #region Implementation of ICodeSetGroupResourceCostEstimateCalculatorContext

            public Dictionary<Guid, ICodeAllocationValueAccumulator> CostEstimateUsagesByCodeId { get; }

            public ICostEstimate CostEstimate { get; }

            public ICostEstimateCalculationResult CostEstimateCalculationResult { get; }

            public IEnumerable<Func<ICodeSetCostEstimateLineCalculatorContext>> CostEstimateLineContexts { get; }

            #endregion // Implementation of ICodeSetGroupResourceCostEstimateCalculatorContext
        }

        #endregion
    }
}
