/*
 * Declares the builder for a per-schedule-item context, created within a resource usage
 * calculation.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public interface ICodeSetScheduleItemCalculatorContextBuilder :
        ICodeSetCalculatorContextBuilder
    {
        /// <summary>
        /// costScheduleType is passed separately because the item model interface has ItemType and
        /// Mode but no schedule type. The usage context must be built first.
        /// </summary>
        ICodeSetScheduleItemCalculatorContext Build(
            CostScheduleType costScheduleType,
            ICostScheduleItemCalculationModel scheduleItemCalculationModel,
            ICodeSetResourceUsageCalculatorContext context);
    }
}
