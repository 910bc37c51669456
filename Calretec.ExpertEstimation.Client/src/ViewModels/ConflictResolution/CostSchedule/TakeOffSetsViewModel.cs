/*
 * Ties the cost-estimate take-off sets base view model to cost-schedule decisions and passes the
 * event broker to the base. It is marked to use the Resource take-off sets view.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostSchedule
{
    [UseView(typeof(Resource.TakeOffSetsViewModel))]
    public class TakeOffSetsViewModel : TakeOffSetsBaseCostEstimateViewModel<CostScheduleConflictResolutionDecisions>
    {
        public TakeOffSetsViewModel (IClientEventBroker eventBroker)
            : base(eventBroker)
        {
        }
    }
}
