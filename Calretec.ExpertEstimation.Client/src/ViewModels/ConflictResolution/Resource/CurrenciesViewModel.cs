using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource
{
    /// <summary>
    /// Currencies tab of the resource paste popup; its view serves the other popups' Currencies tabs.
    /// </summary>
    public class CurrenciesViewModel : CurrenciesBaseViewModel<ConflictResolutionDecisions>, IAmAConflictResolutionViewModel<ConflictResolutionDecisions>
    {
        public CurrenciesViewModel(IClientEventBroker eventBroker) : base(eventBroker)
        {
        }
    }
}
