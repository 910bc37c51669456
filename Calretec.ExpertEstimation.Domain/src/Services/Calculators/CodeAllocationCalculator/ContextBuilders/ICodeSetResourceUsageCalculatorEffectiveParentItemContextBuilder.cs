/*
 * Declares the builder for a context describing a schedule item's effective parent, pairing its
 * calculation model with its spread results.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public interface ICodeSetResourceUsageCalculatorEffectiveParentItemContextBuilder :
        ICodeSetCalculatorContextBuilder
    {
        /// <summary>
        /// A child item's EffectiveParentId names the parent whose calculation model and spread
        /// result go here. Each of the two models carries its own Id.
        /// </summary>
        ICodeSetResourceUsageCalculatorEffectiveParentItemContext Build(
            ICostScheduleItemCalculationModel effectiveParentItemCalculationModel,
            ICostScheduleItemSpreadResultCalculationModel effectiveParentItemSpreadResult);
    }
}
