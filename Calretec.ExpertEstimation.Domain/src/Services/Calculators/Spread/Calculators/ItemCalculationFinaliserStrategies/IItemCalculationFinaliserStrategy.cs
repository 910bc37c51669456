/*
 * Declares a strategy for finishing an item's spread calculation. UseThisStrategy says whether it
 * applies to the given item and context, and Execute carries it out.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemCalculationFinaliserStrategies
{
    public interface IItemCalculationFinaliserStrategy
    {
        bool UseThisStrategy(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context);
        void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context);
    }
}
