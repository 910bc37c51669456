/*
 * Builds the per-line context for code allocation by combining the resource usage, schedule item
 * and cost estimate contexts for one cost estimate line. The constructor gives each code id its
 * own accumulator, fetches the line's allocations and pushes them onto the item's allocation
 * stack, and resolves the line's resource. Markups and the escalation value are filled in later
 * through setters. Disposing pops the stack only when the push reported allocations, so contexts
 * should be disposed in the reverse order of their creation to keep the stack balanced.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public class CodeSetCostEstimateLineCalculatorContextBuilder
        : ICodeSetCostEstimateLineCalculatorContextBuilder
    {
        public ICodeSetCostEstimateLineCalculatorContext Build(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetCostEstimateCalculatorContext costEstimateContext,
            ICostEstimateLine costEstimateLine,
            ICostEstimateLineCalculationResult costEstimateLineCalculationResult)
        {
            return new CodeSetCostEstimateLineCalculatorContext(
                context, itemContext, costEstimateContext, costEstimateLine, costEstimateLineCalculationResult
            );
        }
        
        /// <summary>
        /// Callers only reach this type through Build, which returns it as the interface.
        /// </summary>
        private class CodeSetCostEstimateLineCalculatorContext : ICodeSetCostEstimateLineCalculatorContext
        {
            private readonly ICodeSetScheduleItemCalculatorContext _itemContext;
            
            public CodeSetCostEstimateLineCalculatorContext(
                ICodeSetResourceUsageCalculatorContext context, 
                ICodeSetScheduleItemCalculatorContext itemContext, 
                ICodeSetCostEstimateCalculatorContext costEstimateContext,
                ICostEstimateLine costEstimateLine,
                ICostEstimateLineCalculationResult costEstimateLineCalculationResult
            )
            {
                _itemContext = itemContext;

                CostEstimateLine = costEstimateLine;
                CostEstimateLineCalculationResult = costEstimateLineCalculationResult;

                // Each code id in the cost estimate's usages gets a new
                // CostEstimateLineCodeAllocationValue wrapping this line and that usage. The cast
                // makes the dictionary's values the accumulator interface. CostEstimateLine must
                // already be assigned here because the lambda reads it.
                CostEstimateLineUsagesByCodeId = costEstimateContext.CostEstimateUsagesByCodeId
                    .ToDictionaryWithCapacity(
                        kvp => kvp.Key,
                        kvp => (ICodeAllocationValueAccumulator) new CostEstimateLineCodeAllocationValue(CostEstimateLine, kvp.Value)
                    );

                // Allocations are looked up by schedule item id, line result id and cost schedule
                // type.
                CodeAllocations = context.AllocationsContext.GetCostScheduleCostEstimateLineAllocations(
                    itemContext.ScheduleItemCalculationModel.Id, 
                    CostEstimateLineCalculationResult.Id, 
                    itemContext.CostScheduleType
                );
                
                // The returned flag is what Dispose checks, so a push that reported false is never
                // matched by a pop.
                HasAllocations = itemContext.AllocationStack.PushAllocations(CodeAllocations);

                // A null quantity becomes 0.
                ResourceQuantity = costEstimateLineCalculationResult.ResourceQuantity.GetValueOrDefault();

                // Resource stays null when the line has no resource id.
                if (HasResource)
                {
                    Resource = context.ResourcesById[CostEstimateLine.ResourceId.Value];
                }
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
            /// Markups stays null until SetMarkups is called.
            /// </summary>
            public Dictionary<Guid, decimal> Markups { get; private set; }

            public void SetMarkups(Dictionary<Guid, decimal> markups) => Markups = markups;
            
            public decimal LineEscalationValue { get; private set; }

            public void SetLineEscalationValue(decimal lineEscalationValue) => LineEscalationValue = lineEscalationValue;

            /// <summary>
            /// Removes this line's allocations from the shared stack, so later lines no longer see
            /// them.
            /// </summary>
            public void Dispose()
            {
                if (HasAllocations)
                {
                    _itemContext.AllocationStack.Pop();
                }
            }
        }
    }
}
