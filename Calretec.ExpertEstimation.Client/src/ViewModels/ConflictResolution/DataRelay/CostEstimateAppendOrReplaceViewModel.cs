/*
 * Binds the cost-estimate append-or-replace conflict page to data relay decisions. It reuses the
 * cost estimate view and the base behavior, adding only the closed generic type and an event
 * broker that it forwards to the base.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.DataRelay {
    [UseView(typeof(CostEstimate.CostEstimateAppendOrReplaceViewModel))]
    public class CostEstimateAppendOrReplaceViewModel : CostEstimateAppendOrReplaceBaseViewModel<DataRelayConflictResolutionDecisions> {

        public CostEstimateAppendOrReplaceViewModel(IClientEventBroker clientEventBroker) : base(clientEventBroker) {
        }
    }
}
