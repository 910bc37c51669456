/*
 * Declares a validity check for an item's nomination and a calculation of its nominated total. The
 * total is nullable, so callers must allow for no value.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Helpers
{
    public interface ISpreadNominationHelpers
    {
        decimal? CalculateNominatedTotal(ISpreadItemCalculatorContext itemContext);
        bool IsValidNomination(ISpreadItemCalculatorContext itemContext);

    }
}
