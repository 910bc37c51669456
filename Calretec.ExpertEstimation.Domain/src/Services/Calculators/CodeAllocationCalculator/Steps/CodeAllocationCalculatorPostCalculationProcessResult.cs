/*
 * Turns each code usage in the calculation result into a CodeAllocationResult stored on the
 * context, keyed by the code usage id. For each code it gathers per-schedule-item resource usage
 * from the direct and overhead schedules, escalation values per non-group resource type, carbon
 * values from the carbon factor calculator, base resource type totals and income per schedule
 * item. The step does nothing when the calculation target is Report or Export.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Resource;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Extensions;


namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Steps
{
    public class CodeAllocationCalculatorPostCalculationProcessResult : PostCalculationCodeAllocationCalculatorStep
    {
        private readonly ICarbonFactorCalculator _carbonFactorCalculator;

        public CodeAllocationCalculatorPostCalculationProcessResult(ICarbonFactorCalculator carbonFactorCalculator)
        {
            _carbonFactorCalculator = carbonFactorCalculator;
        }
        protected override void ExecuteStep(ICodeSetResourceUsageCalculatorContext context)
        {
            if (context.CalculationTarget == CodeAllocationCalculationTarget.Report
                || context.CalculationTarget == CodeAllocationCalculationTarget.Export)
            {  
                return;
            }
            foreach (var codeUsage in context.CalculationResult.CodeUsage.Values)
            {
                // Create aggregate CostScheduleResourceUsage table
                var csTotalUsage = codeUsage.DirectCostScheduleUsage.Items.Values
                    .ToDictionaryWithCapacity(cs => cs.Id, cs => cs.ResourceUsage);
                // Overhead schedule items go into the same map as the direct ones, keyed by
                // schedule item id, which gives one usage table across both schedule types.
                csTotalUsage.AddRange(codeUsage.OverheadCostScheduleUsage.Items.Values
                        .ToDictionaryWithCapacity(cs => cs.Id, cs => cs.ResourceUsage));

                // The escalation values are read from the code usage viewed as an
                // ICodeAllocationValueAccumulator, with one entry for each resource type in
                // CommonConstants.NonGroupResourceTypes.
                var baseResourceUsageEscalationAccumulator = CommonConstants.NonGroupResourceTypes
                    .ToDictionaryWithCapacity(k =>k, v => ((ICodeAllocationValueAccumulator)codeUsage).GetResourceTypeEscalationValue(v));

                var itemCarbonValues = _carbonFactorCalculator.CalculateItemUsage(codeUsage.ResourceUsage,
                        context.ResourceResultsById);
                
                // The base totals are copied into a new dictionary, so the result does not share
                // the dictionary returned by GetBaseResourceTypeTotals.
                var result = new CodeAllocationResult(
                    codeUsage.Id,
                    codeUsage.ResourceUsage,
                    new Dictionary<ResourceType, decimal>(codeUsage.ResourceUsage.GetBaseResourceTypeTotals(context.ResourceResultsById)),
                    itemCarbonValues,
                    csTotalUsage,
                    ((ICodeAllocationValueAccumulator)codeUsage).IncomePerScheduleItem,
                    baseResourceUsageEscalationAccumulator
                );
                
                // The indexer assignment replaces any result already stored under the same id
                // instead of throwing.
                context.CodeAllocationResults[codeUsage.Id] = result;
            }
        }

        public override CodeAllocationCalculatorStep Step => CodeAllocationCalculatorStep.PostCalculationProcessResultsForInternalCalculations;
    }
}
