using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource
{
    /// <summary>
    /// TakeOffSets tab of the resource paste popup; its view serves the other popups' TakeOffSets tabs.
    /// </summary>
    public class TakeOffSetsViewModel : TakeOffSetsBaseCostEstimateViewModel<ConflictResolutionDecisions>, IAmAConflictResolutionViewModel<ConflictResolutionDecisions>
    {
        public TakeOffSetsViewModel(IClientEventBroker eventBroker) : base(eventBroker)
        {
        }
    }
}
