/*
 * Combines Caliburn.Micro handling of CommonPhrasesContextClientRequest messages, delivered to
 * Handle once the implementer is subscribed to an event aggregator, with a UserMacroSectionContext
 * value.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CommonPhrases;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels
{
    public interface IUseCommonPhrases : IHandle<CommonPhrasesContextClientRequest>
    {
        UserMacroSectionContext SectionContext { get; }
    }
}
