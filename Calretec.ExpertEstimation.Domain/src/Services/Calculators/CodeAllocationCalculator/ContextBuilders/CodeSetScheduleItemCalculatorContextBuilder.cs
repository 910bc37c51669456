/*
 * Builds the context for calculating code allocations of one cost schedule item in either the
 * direct or the overhead cost schedule. The constructor does all the work in a fixed order:
 * per-code usage values for the chosen schedule, the item's spread result, its allocations
 * (fetched by handing over the half-built context itself), pushing those allocations onto the
 * context's stack, top-level resource sell rates (again given this context), and finally the
 * effective parent item context. Disposing the context pops what construction pushed.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.TopLevelSellRate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public class CodeSetScheduleItemCalculatorContextBuilder
        : ICodeSetScheduleItemCalculatorContextBuilder
    {
        private readonly ICodeSetResourceUsageCalculatorEffectiveParentItemContextBuilder _codeSetResourceUsageCalculatorEffectiveParentItemContextBuilder;
        private readonly ITopLevelResourceSellRateCalculator _topLevelResourceSellRateCalculator;

        public CodeSetScheduleItemCalculatorContextBuilder(
            ICodeSetResourceUsageCalculatorEffectiveParentItemContextBuilder codeSetResourceUsageCalculatorEffectiveParentItemContextBuilder,
            ITopLevelResourceSellRateCalculator topLevelResourceSellRateCalculator)
        {
            _codeSetResourceUsageCalculatorEffectiveParentItemContextBuilder = codeSetResourceUsageCalculatorEffectiveParentItemContextBuilder;
            _topLevelResourceSellRateCalculator = topLevelResourceSellRateCalculator;
        }

        public ICodeSetScheduleItemCalculatorContext Build(
            CostScheduleType costScheduleType,
            ICostScheduleItemCalculationModel scheduleItemCalculationModel,
            ICodeSetResourceUsageCalculatorContext context)
        {
            return new CodeSetScheduleItemCalculatorContext(_topLevelResourceSellRateCalculator, costScheduleType, scheduleItemCalculationModel, context,
                _codeSetResourceUsageCalculatorEffectiveParentItemContextBuilder.Build);
        }

        private class CodeSetScheduleItemCalculatorContext : ICodeSetScheduleItemCalculatorContext
        {
            public CodeSetScheduleItemCalculatorContext(
                ITopLevelResourceSellRateCalculator topLevelResourceSellRateCalculator,
                CostScheduleType costScheduleType,
                ICostScheduleItemCalculationModel scheduleItemCalculationModel,
                ICodeSetResourceUsageCalculatorContext context,
                Func<ICostScheduleItemCalculationModel, ICostScheduleItemSpreadResultCalculationModel, ICodeSetResourceUsageCalculatorEffectiveParentItemContext>
                    codeSetResourceUsageCalculatorEffectiveParentItemContextBuilder)
            {
                CostScheduleType = costScheduleType;
                ScheduleItemCalculationModel = scheduleItemCalculationModel;
                // Each code usage is wrapped with this item's model and keyed by code id.
                // DirectCostSchedule selects the direct usage, and any other schedule type selects
                // the overhead usage.
                CostScheduleItemUsagesByCodeId = context.CalculationResult.CodeUsage.Values
                    .ToDictionaryWithCapacity(cu => cu.Id,
                        cu => (ICostScheduleItemCodeAllocationValue)new CostScheduleItemCodeAllocationValue(ScheduleItemCalculationModel,
                            costScheduleType == CostScheduleType.DirectCostSchedule ? cu.DirectCostScheduleUsage : cu.OverheadCostScheduleUsage));

                // A fresh stack is created for each context, and it must exist before the
                // allocations are pushed two steps below.
                AllocationStack = new Stack<ICodeAllocation[]>();
                // This must come after ScheduleItemCalculationModel is assigned because it reads
                // the item id; any non-direct schedule type reads the overhead spread result.
                SpreadResult = CostScheduleType == CostScheduleType.DirectCostSchedule
                    ? context.GetDirectCostSpreadResultForScheduleItemId(ScheduleItemCalculationModel.Id)
                    : context.GetOverheadCostSpreadResultForScheduleItemId(ScheduleItemCalculationModel.Id);
                // `this` is passed before construction finishes. At this point CostScheduleType,
                // ScheduleItemCalculationModel, CostScheduleItemUsagesByCodeId, AllocationStack
                // and SpreadResult are set, while CodeAllocations, HasAllocations,
                // ResourceSellRatesById and EffectiveParentItemContext still hold defaults, so
                // reordering these lines changes what the callee sees.
                CodeAllocations = context.AllocationsContext.GetCostScheduleItemAllocations(this, context);
                // The returned flag records whether anything was pushed, and Dispose relies on it
                // to pop only in that case.
                HasAllocations = AllocationStack.PushAllocations(CodeAllocations);
                // This runs after the push, so the sell rate calculator, which also receives this
                // context, sees the stack with this item's allocations already on it.
                ResourceSellRatesById =
                    topLevelResourceSellRateCalculator.GenerateTopLevelResourceSellRates(context, this);
                // This is built last from the item's model and spread result, and none of the
                // earlier steps use it.
                EffectiveParentItemContext = codeSetResourceUsageCalculatorEffectiveParentItemContextBuilder.Invoke(ScheduleItemCalculationModel, SpreadResult);
            }

            public CostScheduleType CostScheduleType { get; }

            public ICostScheduleItemCalculationModel ScheduleItemCalculationModel { get; }

            /// <summary>
            /// The cast is done once and cached, including a null result when the model is not a
            /// direct item. The flag separates "not yet cast" from "cast gave null", so a failed
            /// cast is not repeated.
            /// </summary>
            public IDirectCostScheduleItemCalculationModelCalculationModel DirectScheduleItem
            {
                get
                {
                    if (_hasCastToDirectScheduleItem)
                    {
                        return _directScheduleItem;
                    }

                    _directScheduleItem = ScheduleItemCalculationModel as IDirectCostScheduleItemCalculationModelCalculationModel;
                    _hasCastToDirectScheduleItem = true;
                    return _directScheduleItem;
                }
            }

            public Stack<ICodeAllocation[]> AllocationStack { get; }

            public ICostScheduleItemSpreadResultCalculationModel SpreadResult { get; }

            public Dictionary<Guid, ICostScheduleItemCodeAllocationValue> CostScheduleItemUsagesByCodeId { get; }

            public ICodeAllocation[] CodeAllocations { get; }

            public bool HasAllocations { get; }

            public IDictionary<Guid, decimal> ResourceSellRatesById { get; }

            public ICodeSetResourceUsageCalculatorEffectiveParentItemContext EffectiveParentItemContext { get; }

            public void Dispose()
            {
                // Popping only when construction pushed keeps each push paired with exactly one
                // pop.
                if (HasAllocations)
                {
                    AllocationStack.Pop();
                }
            }

            private bool _hasCastToDirectScheduleItem;
            private IDirectCostScheduleItemCalculationModelCalculationModel _directScheduleItem;
        }
    }
}
