/*
 * Specializes the currencies conflict page for data relay decisions, reusing the resource view and
 * the base logic. Implementing the resolution view model interface for these decisions matches the
 * element type that the data relay dialog's constructor receives.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.DataRelay {
    [UseView(typeof(Resource.CurrenciesViewModel))]
    public class CurrenciesViewModel : CurrenciesBaseViewModel<DataRelayConflictResolutionDecisions>, IAmAConflictResolutionViewModel<DataRelayConflictResolutionDecisions> {

        public CurrenciesViewModel(IClientEventBroker eventBroker) : base(eventBroker) {
        }
    }
}
