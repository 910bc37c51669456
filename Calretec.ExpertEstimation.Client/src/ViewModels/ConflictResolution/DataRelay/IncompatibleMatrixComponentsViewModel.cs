/*
 * Data relay version of the incompatible matrix components page, reusing the cost estimate view.
 * With no constructor declared, C# gives it a parameterless one that calls the base parameterless
 * constructor, unlike its siblings, which take an event broker.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.DataRelay {
    [UseView(typeof(CostEstimate.IncompatibleMatrixComponentsViewModel))]
	public class IncompatibleMatrixComponentsViewModel : IncompatiableMatrixComponentBaseViewModel<DataRelayConflictResolutionDecisions>, IAmAConflictResolutionViewModel<DataRelayConflictResolutionDecisions> {
    }
}
