/*
 * Ties the overview base view model to cost-schedule decisions and marks it to use the Resource
 * overview view.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostSchedule
{
    [UseView(typeof(Resource.OverviewViewModel))]
    public class OverviewViewModel : OverviewBaseViewModel<CostScheduleConflictResolutionDecisions>
    {
    }
}
