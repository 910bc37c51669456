/*
 * Declares nomination allocation for a single item, split either by resource type or by item
 * value, plus the context a nomination calculation carries. That context holds a nullable
 * nominated total and a settable remaining markup. It also records whether an override margin
 * exists and which item context it belongs to.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations
{
    public interface ISpreadNominationCalculationContext
    {
        decimal? NominatedTotal { get; }
        decimal RemainingNominationMarkup { get; set; }
        bool HasOverrideMargin { get; }
        ISpreadItemCalculatorContext ItemContext { get; }
    }

    public interface ISpreadNominationCalculator
    {
        void AllocateNominationBasedOnResourceTypes(ISpreadCalculatorContext context, ISpreadItemCalculatorContext item);
        void AllocateNominationBasedOnItemValue(ISpreadCalculatorContext context, ISpreadItemCalculatorContext item);
    }
}
