/*
 * Builds the calculator context for one cost estimate inside a schedule item. It uses the resource
 * usage context, the schedule item context, the estimate and the estimate's calculation result.
 * The injected line builder's Build method is passed in as a delegate, so the nested context can
 * create line contexts that refer back to itself. When it is constructed, the context wraps each
 * code's schedule item usage in an estimate-level allocation value and indexes the estimate lines
 * by number. It then exposes a deferred factory for each usable line result, and callers create
 * the line contexts by invoking those factories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    /// <summary>
    /// Holds no state apart from the line builder, so every Build call returns a new, independent
    /// estimate context.
    /// </summary>
    public class CodeSetCostEstimateCalculatorContextBuilder
        : ICodeSetCostEstimateCalculatorContextBuilder
    {
        /// <summary>
        /// Only its Build method group is used, handed to each estimate context, so line contexts
        /// go through this builder each time a factory is invoked.
        /// </summary>
        private readonly ICodeSetCostEstimateLineCalculatorContextBuilder
            _codeSetCostEstimateLineCalculatorContextBuilder;

        public CodeSetCostEstimateCalculatorContextBuilder(ICodeSetCostEstimateLineCalculatorContextBuilder codeSetCostEstimateLineCalculatorContextBuilder)
        {
            _codeSetCostEstimateLineCalculatorContextBuilder = codeSetCostEstimateLineCalculatorContextBuilder;
        }

        /// <summary>
        /// Does no checks of its own; a null itemContext, costEstimate or
        /// costEstimateCalculationResult fails inside the nested constructor when its members are
        /// read.
        /// </summary>
        public ICodeSetCostEstimateCalculatorContext Build(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext, 
            ICostEstimate costEstimate,
            ICostEstimateCalculationResult costEstimateCalculationResult
        )
        {
            return new CodeSetCostEstimateCalculatorContext(
                context, itemContext, costEstimate, costEstimateCalculationResult,
                _codeSetCostEstimateLineCalculatorContextBuilder.Build);
        }

        /// <summary>
        /// Holds the per-estimate state shared by all of its line contexts.
        /// </summary>
        private class CodeSetCostEstimateCalculatorContext
            : ICodeSetCostEstimateCalculatorContext
        {
            public CodeSetCostEstimateCalculatorContext(
                ICodeSetResourceUsageCalculatorContext context,
                ICodeSetScheduleItemCalculatorContext itemContext,
                ICostEstimate costEstimate,
                ICostEstimateCalculationResult costEstimateCalculationResult,
                Func<ICodeSetResourceUsageCalculatorContext, ICodeSetScheduleItemCalculatorContext, 
                    ICodeSetCostEstimateCalculatorContext, ICostEstimateLine, ICostEstimateLineCalculationResult, ICodeSetCostEstimateLineCalculatorContext> costEstimateLineContextBuild
            )
            {
                // Must be assigned before the usage dictionary below, because its value lambda
                // reads this property rather than the parameter.
                CostEstimate = costEstimate;
                CostEstimateCalculationResult = costEstimateCalculationResult;

                // One cost estimate allocation value per code id, wrapping the schedule item usage
                // for that code; line contexts derive their own values from these.
                CostEstimateUsagesByCodeId = itemContext.CostScheduleItemUsagesByCodeId
                    .ToDictionaryWithCapacity(
                        kvp => kvp.Key,
                        kvp => (ICostEstimateCodeAllocationValue)new CostEstimateCodeAllocationValue(CostEstimate, kvp.Value)
                    );

                // Line numbers must be unique among the estimate's lines, or building this
                // dictionary can fail on a duplicate key.
                var costEstimateLineByLineNumber = CostEstimate.Lines
                    .ToDictionaryWithCapacity(l => l.LineNumber, l => l);

                // The sequence is lazy and each item is a factory, so line contexts are built only
                // when enumerated and invoked; enumerating twice yields new factories and calling
                // one twice builds a second context.
                CostEstimateLineContexts = costEstimateCalculationResult.LineResults
                        .Where(lineResult => !lineResult.IsExcluded && lineResult.ResourceQuantity.HasValue)
                        .Select(
                            lineResult => new
                            {
                                lineResult,
                                costEstimateLine = costEstimateLineByLineNumber.GetValueOrDefault(lineResult.LineNumber)
                            }
                        )
                        .Where(a => a.costEstimateLine != null)
                        .Select(a => (Func<ICodeSetCostEstimateLineCalculatorContext>)(() => costEstimateLineContextBuild(context, itemContext, this, a.costEstimateLine, a.lineResult)));
            }

            /// <summary>
            /// Has the same code id keys as the schedule item usages, and its values are shared by
            /// every line context built from this estimate.
            /// </summary>
            public Dictionary<Guid, ICostEstimateCodeAllocationValue> CostEstimateUsagesByCodeId { get; }

            public ICostEstimate CostEstimate { get; }

            public ICostEstimateCalculationResult CostEstimateCalculationResult { get; }

            /// <summary>
            /// Each factory captures this instance, so every line context it builds reads this
            /// estimate's usage values.
            /// </summary>
            public IEnumerable<Func<ICodeSetCostEstimateLineCalculatorContext>> CostEstimateLineContexts { get; }
        }
    }
}
