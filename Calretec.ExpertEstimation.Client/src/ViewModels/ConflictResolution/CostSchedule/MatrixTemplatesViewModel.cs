/*
 * Ties the matrix templates base view model to cost-schedule decisions and passes the event broker
 * to the base. It is marked to use the cost-estimate matrix templates view.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostSchedule
{
    [UseView(typeof(CostEstimate.MatrixTemplatesViewModel))]
    public class MatrixTemplatesViewModel : MatrixTemplatesBaseViewModel<CostScheduleConflictResolutionDecisions>
    {
        public MatrixTemplatesViewModel (IClientEventBroker eventBroker) : base(eventBroker)
        {
        }
    }
}
