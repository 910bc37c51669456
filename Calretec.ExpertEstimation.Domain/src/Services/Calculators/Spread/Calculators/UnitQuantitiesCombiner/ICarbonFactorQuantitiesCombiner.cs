/*
 * Defines one void operation that combines carbon factor quantities from the spread into a single
 * item context.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.UnitQuantitiesCombiner
{
    public interface ICarbonFactorQuantitiesCombiner
    {
        void CombineItemCarbonFactorQuantitiesFromSpread(ISpreadItemCalculatorContext itemContext);
    }
}
