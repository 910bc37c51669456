/*
 * Ties the matrix defines base view model to cost-schedule decisions and passes the event broker
 * to the base. It is marked to use the cost-estimate matrix defines view.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostSchedule
{
    [UseView(typeof(CostEstimate.MatrixDefinesViewModel))]
    public class MatrixDefinesViewModel : MatrixDefinesBaseViewModel<CostScheduleConflictResolutionDecisions>
    {
        public MatrixDefinesViewModel (IClientEventBroker eventBroker) : base(eventBroker)
        {
        }
    }
}
