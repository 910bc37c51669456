/*
 * Templates conflict page closed over the general ConflictResolutionDecisions type. It only
 * forwards the event broker and declares no view attribute.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource {
    public class TemplatesViewModel : TemplatesBaseViewModel<ConflictResolutionDecisions>, IAmAConflictResolutionViewModel<ConflictResolutionDecisions> {

        public TemplatesViewModel(IClientEventBroker eventBroker)
            : base(eventBroker) {
        }
    }
}
