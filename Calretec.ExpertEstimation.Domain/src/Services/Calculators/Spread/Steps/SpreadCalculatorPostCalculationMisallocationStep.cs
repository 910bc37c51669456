/*
 * Post-calculation step that hands the context to the unallocated pool value calculator, which
 * works out pool value left unallocated.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Misallocation;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps
{
    public class SpreadCalculatorPostCalculationMisallocationStep : PostCalculationSpreadCalculatorStep
    {
        private readonly IUnallocatedPoolValueCalculator _unallocatedPoolValueCalculator;

        public SpreadCalculatorPostCalculationMisallocationStep(IUnallocatedPoolValueCalculator unallocatedPoolValueCalculator)
        {
            _unallocatedPoolValueCalculator = unallocatedPoolValueCalculator;
        }

        /// <summary>
        /// Warnings or errors raised here set this step's outcome through the base Execute.
        /// </summary>
        public override void ExecuteStep(ISpreadCalculatorContext context) => _unallocatedPoolValueCalculator.Calculate(context);

        public override SpreadCalculatorStep Step => SpreadCalculatorStep.PostCalculationMisallocations;
    }
}
