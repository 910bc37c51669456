/*
 * Creates the context for one cost estimate line under a matrix template. For each code usage
 * accumulator of the parent estimate it builds a line-scoped wrapper. It loads the line's code
 * allocations, pushes them onto the schedule item's allocation stack, and resolves the line's
 * resource when one is set. Markups and the line escalation value stay unset until their setters
 * are called. Disposing pops the stack only if construction pushed, so each built context must be
 * disposed to keep pushes and pops paired.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public class CodeSetMatrixTemplateCostEstimateLineCalculatorContextBuilder
        : ICodeSetMatrixTemplateCostEstimateLineCalculatorContextBuilder
    {
        public ICodeSetCostEstimateLineCalculatorContext Build(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetMatrixItemCalculatorContext parentMatrixTemplateContext,
            ICodeSetMatrixTemplateCostEstimateCalculatorContext costEstimateContext,
            ICostEstimateLine costEstimateLine,
            ICostEstimateLineCalculationResult costEstimateLineCalculationResult)
        {
            return new CodeSetMatrixTemplateCostEstimateLineCalculatorContext(context, itemContext,
                parentMatrixTemplateContext, costEstimateContext, costEstimateLine, costEstimateLineCalculationResult);
        }
        /// <summary>
        /// Constructing this context changes shared state, namely the schedule item's allocation
        /// stack. That is why it is disposable.
        /// </summary>
        private class CodeSetMatrixTemplateCostEstimateLineCalculatorContext : ICodeSetCostEstimateLineCalculatorContext, IDisposable
        {
            /// <summary>
            /// Kept only so Dispose can pop the same allocation stack that the constructor pushed
            /// onto.
            /// </summary>
            private readonly ICodeSetScheduleItemCalculatorContext _itemContext;
            public CodeSetMatrixTemplateCostEstimateLineCalculatorContext(
                ICodeSetResourceUsageCalculatorContext context,
                ICodeSetScheduleItemCalculatorContext itemContext,
                ICodeSetMatrixItemCalculatorContext parentMatrixTemplateContext,
                ICodeSetMatrixTemplateCostEstimateCalculatorContext costEstimateContext,
                ICostEstimateLine costEstimateLine,
                ICostEstimateLineCalculationResult costEstimateLineCalculationResult)
            {
                _itemContext = itemContext;
                CostEstimateLine = costEstimateLine;
                CostEstimateLineCalculationResult = costEstimateLineCalculationResult;
                // Keeps the code id keys of the estimate's accumulators and wraps each value
                // twice, first for the estimate and then for this line. The value is cast to
                // dynamic, so the estimate wrapper's constructor overload is chosen at run time
                // from the accumulator's actual type.
                CostEstimateLineUsagesByCodeId = costEstimateContext.CostEstimateUsagesByCodeId
                    .AsEnumerable()
                    .ToDictionaryWithCapacity(kvp => kvp.Key,
                        kvp => (ICodeAllocationValueAccumulator) new CostEstimateLineCodeAllocationValue(
                            costEstimateLine, new CostEstimateCodeAllocationValue(costEstimateContext.CostEstimate,
                                (dynamic) kvp.Value)));
                // Allocations are looked up by matrix id, template id and this line result's id.
                CodeAllocations = context.AllocationsContext.GetMatrixTemplateCostEstimateLineAllocations(
                    parentMatrixTemplateContext.MatrixItem.MatrixId,
                    parentMatrixTemplateContext.MatrixItem.MatrixCostEstimateTemplateId,
                    CostEstimateLineCalculationResult.Id);
                // Whether the push took place is recorded so that Dispose pops only in that case.
                HasAllocations = itemContext.AllocationStack.PushAllocations(CodeAllocations);
                // Zero stands in for a missing quantity. The estimate builder already skips
                // results without a quantity, so contexts created through it always carry the real
                // value.
                ResourceQuantity = costEstimateLineCalculationResult.ResourceQuantity.GetValueOrDefault();
                // Resource stays null when the line has no resource id.
                if (HasResource)
                    Resource = context.ResourcesById[CostEstimateLine.ResourceId.Value];
            }
            public Dictionary<Guid, ICodeAllocationValueAccumulator> CostEstimateLineUsagesByCodeId { get; }
            public ICostEstimateLine CostEstimateLine { get; }
            public ICostEstimateLineCalculationResult CostEstimateLineCalculationResult { get; }
            public bool HasAllocations { get; }
            public ICodeAllocation[] CodeAllocations { get; }
            public bool HasResource => CostEstimateLine.ResourceId.IsNotNullOrEmpty();
            public bool HasMatrixItem => CostEstimateLine.MatrixItemIdentifier.IsNotNull();
            public IUpdatableResource Resource { get; }
            public decimal ResourceQuantity { get; }
            /// <summary>
            /// Null until SetMarkups is called.
            /// </summary>
            public Dictionary<Guid, decimal> Markups { get; private set; }
            public void SetMarkups(Dictionary<Guid, decimal> markups)
            {
                Markups = markups;
            }
            /// <summary>
            /// Zero until SetLineEscalationValue is called.
            /// </summary>
            public decimal LineEscalationValue { get; private set; }
            public void SetLineEscalationValue(decimal lineEscalationValue)
            {
                LineEscalationValue = lineEscalationValue;
            }
            /// <summary>
            /// Pops one entry, matching the single push done in the constructor.
            /// </summary>
            public void Dispose()
            {
                if (HasAllocations)
                    _itemContext.AllocationStack.Pop();
            }
        }
    }
}
