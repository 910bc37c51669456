using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource
{
    /// <summary>
    /// GlobalDefines tab of the resource paste popup; its view serves the other popups' GlobalDefines tabs.
    /// </summary>
    public class GlobalDefinesViewModel : GlobalDefinesBaseViewModel<ConflictResolutionDecisions>, IAmAConflictResolutionViewModel<ConflictResolutionDecisions>
    {
        public GlobalDefinesViewModel(IClientEventBroker eventBroker) : base(eventBroker)
        {
        }
    }
}
