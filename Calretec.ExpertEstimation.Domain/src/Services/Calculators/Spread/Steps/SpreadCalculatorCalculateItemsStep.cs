/*
 * Calculation-stage step that runs every injected item-calculation strategy against the shared
 * context. The strategies run in ascending order of CalculationStep, so their run order comes from
 * that value and not from the order they were injected.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemSetCalculatorStrategies;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps
{
    public class SpreadCalculatorCalculateItemsStep : CalculateSpreadCalculatorStep
    {
        private readonly IEnumerable<ISpreadItemsCalculationStepStrategy> _calculateItemStepStrategies;

        public SpreadCalculatorCalculateItemsStep(IEnumerable<ISpreadItemsCalculationStepStrategy> calculateItemStepStrategies)
        {
            _calculateItemStepStrategies = calculateItemStepStrategies;
        }

        public override SpreadCalculatorStep Step => SpreadCalculatorStep.CalculateItems;

        /// <summary>
        /// OrderBy is stable, so strategies that share a CalculationStep keep their injected order;
        /// the sorted list is materialised before any strategy runs.
        /// </summary>
        public override void ExecuteStep(ISpreadCalculatorContext context) =>
            _calculateItemStepStrategies.OrderBy(s => s.CalculationStep).ToArray().ForEach(s => s.Execute(context));
    }
}
