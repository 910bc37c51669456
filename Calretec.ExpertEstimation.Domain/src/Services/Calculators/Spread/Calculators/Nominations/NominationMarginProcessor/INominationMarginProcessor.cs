/*
 * Declares a nomination margin processor identified by its MarginProcessorType value. Process
 * takes a nomination context and the shared spread context and returns nothing.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.NominationMarginProcessor
{
    public interface INominationMarginProcessor
    {
        void Process(ISpreadNominationCalculationContext nominationContext, ISpreadCalculatorContext context);

        SpreadNominationMarginProcessorType MarginProcessorType { get; }
    }
}
