/*
 * Creates the context that a code set calculation uses for one cost estimate line under a group
 * resource. The builder only passes its arguments to a private context class. That class's
 * constructor chooses or wraps the per-code usage accumulators, looks up the line's code
 * allocations and pushes them onto the schedule item's allocation stack. Disposing the context
 * removes that frame again, so each built context has to be disposed once the line's work is done.
 * Markups and the line escalation value are filled in later through setters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public class CodeSetGroupResourceCostEstimateLineCalculatorContextBuilder
        : ICodeSetGroupResourceCostEstimateLineCalculatorContextBuilder
    {
        /// <summary>
        /// Each call returns a new context. The push onto the item's allocation stack happens
        /// inside the constructor, so every Build needs a matching Dispose.
        /// </summary>
        public ICodeSetCostEstimateLineCalculatorContext Build(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetGroupResourceCalculatorContext parentGroupResourceContext,
            ICodeSetGroupResourceCostEstimateCalculatorContext costEstimateContext,
            ICostEstimateLine costEstimateLine,
            ICostEstimateLineCalculationResult costEstimateLineCalculationResult
        )
        {
            return new CodeSetGroupResourceCostEstimateLineCalculatorContext(
                context,
                itemContext,
                parentGroupResourceContext,
                costEstimateContext,
                costEstimateLine,
                costEstimateLineCalculationResult
            );
        }

        private class CodeSetGroupResourceCostEstimateLineCalculatorContext : ICodeSetCostEstimateLineCalculatorContext, IDisposable
        {
            /// <summary>
            /// Kept so that Dispose reaches the same allocation stack the constructor pushed onto.
            /// </summary>
            private readonly ICodeSetScheduleItemCalculatorContext _itemContext;

            public CodeSetGroupResourceCostEstimateLineCalculatorContext(
                ICodeSetResourceUsageCalculatorContext context,
                ICodeSetScheduleItemCalculatorContext itemContext,
                ICodeSetGroupResourceCalculatorContext parentGroupResourceContext,
                ICodeSetGroupResourceCostEstimateCalculatorContext costEstimateContext,
                ICostEstimateLine costEstimateLine,
                ICostEstimateLineCalculationResult costEstimateLineCalculationResult
            )
            {
                _itemContext = itemContext;
                CostEstimateLine = costEstimateLine;
                CostEstimateLineCalculationResult = costEstimateLineCalculationResult;
                // If the parent group resource's accumulation level is at or below the configured
                // maximum, each code id gets a new accumulator that wraps this line and a cost
                // estimate value built from the shared entry. The dynamic cast makes that
                // constructor overload be chosen from the value's runtime type. Above the maximum,
                // no line-level wrapper is made and the cost estimate context's own dictionary
                // instance is reused. Example: with a maximum of 2, level 2 builds per-line
                // wrappers and level 3 shares the dictionary.
                CostEstimateLineUsagesByCodeId = parentGroupResourceContext.CurrentGroupResourceAccumulationLevel <= context.MaxGroupResourceUsageAccumulationLevel
                    ? costEstimateContext.CostEstimateUsagesByCodeId.AsEnumerable()
                        .ToDictionaryWithCapacity(
                            kvp => kvp.Key,
                            kvp => (ICodeAllocationValueAccumulator) new CostEstimateLineCodeAllocationValue(
                                costEstimateLine,
                                new CostEstimateCodeAllocationValue(
                                    costEstimateContext.CostEstimate,
                                    (dynamic) kvp.Value
                                )
                            )
                        )
                    : costEstimateContext.CostEstimateUsagesByCodeId;
                // Allocations are keyed by the parent group resource id together with this line's
                // calculation result id, not by the line itself.
                CodeAllocations = context.AllocationsContext.GetGroupResourceCostEstimateLineAllocations(
                    parentGroupResourceContext.Resource.Id,
                    CostEstimateLineCalculationResult.Id
                );

                // Records whether the push took effect, so that Dispose pops only a frame this
                // context actually pushed.
                HasAllocations = _itemContext.AllocationStack.PushAllocations(
                    CodeAllocations
                );

                // A missing resource quantity becomes 0 rather than staying null.
                ResourceQuantity = costEstimateLineCalculationResult.ResourceQuantity.GetValueOrDefault();
                // ResourceId.Value is read only after HasResource confirms an id. For lines
                // without one, Resource stays null.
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
            /// <summary>
            /// Worked out from the line on every access, not cached.
            /// </summary>
            public bool HasResource => CostEstimateLine.ResourceId.IsNotNullOrEmpty();
            public bool HasMatrixItem => CostEstimateLine.MatrixItemIdentifier.IsNotNull();
            public IUpdatableResource Resource { get; }
            public decimal ResourceQuantity { get; }
            /// <summary>
            /// Stays null until SetMarkups is called.
            /// </summary>
            public Dictionary<Guid, decimal> Markups { get; private set; }

            public void SetMarkups(Dictionary<Guid, decimal> markups)
            {
                Markups = markups;
            }

            /// <summary>
            /// Stays 0 until SetLineEscalationValue is called.
            /// </summary>
            public decimal LineEscalationValue { get; private set; }

            public void SetLineEscalationValue(decimal lineEscalationValue)
            {
                LineEscalationValue = lineEscalationValue;
            }

            /// <summary>
            /// Undoes the constructor's push. Nothing is popped when the push reported no
            /// allocations.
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
