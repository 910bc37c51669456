/*
 * Fixes the stage to Precalculation for every step derived from it, leaving Step and ExecuteStep
 * to subclasses.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Steps
{
    public abstract class PreCalculationCodeAllocationCalculatorStep : CodeAllocationCalculatorStepBase
    {
        public override CodeAllocationCalculatorStage Stage => CodeAllocationCalculatorStage.Precalculation;
    }
}
