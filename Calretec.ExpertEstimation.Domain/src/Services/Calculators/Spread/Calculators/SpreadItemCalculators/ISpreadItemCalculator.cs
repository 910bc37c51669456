/*
 * Defines a calculator tied to one sell rate mode and one calculation step. UseThisCalculator
 * takes the same two values the properties expose, so a caller can test a calculator before
 * calling CalculateItem.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators
{
    public interface ISpreadItemCalculator
    {
        void CalculateItem(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context);
        CalculateResourceSellRateMode SellRateMode { get; }
        SpreadItemCalculationStep CalculationStep { get; }
        bool UseThisCalculator(CalculateResourceSellRateMode sellRateMode, SpreadItemCalculationStep spreadItemCalculationStep);
    }
}
