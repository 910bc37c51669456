/*
 * The cost-schedule version of incompatible matrix components. It adds no members and is marked to
 * use the cost-estimate view model's view.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostSchedule
{
    [UseView(typeof(CostEstimate.IncompatibleMatrixComponentsViewModel))]
    public class IncompatibleMatrixComponentsViewModel : IncompatiableMatrixComponentBaseViewModel<CostScheduleConflictResolutionDecisions>
    {
    }
}
