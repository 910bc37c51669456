/*
 * Template conflict tab for data relay decisions, taking all its behaviour from
 * TemplatesBaseViewModel and implementing the data relay resolution-tab interface.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.DataRelay
{
    /// <summary>
    /// Reuses the view of the Resource namespace's TemplatesViewModel.
    /// </summary>
    [UseView(typeof(Resource.TemplatesViewModel))]
    public class TemplatesViewModel : TemplatesBaseViewModel<DataRelayConflictResolutionDecisions>, IAmAConflictResolutionViewModel<DataRelayConflictResolutionDecisions>
    {
        public TemplatesViewModel(IClientEventBroker eventBroker)
            : base(eventBroker)
        {
        }
    }
}
