/*
 * Ties the resources base view model to cost-schedule decisions and passes the event broker to the
 * base. It is marked to use the Resource resources view.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostSchedule
{
    [UseView(typeof(Resource.ResourcesViewModel))]
    public class ResourcesViewModel : ResourcesBaseViewModel<CostScheduleConflictResolutionDecisions>
    {
        public ResourcesViewModel(IClientEventBroker eventBroker)
            : base(eventBroker)
        {
        }
    }
}
