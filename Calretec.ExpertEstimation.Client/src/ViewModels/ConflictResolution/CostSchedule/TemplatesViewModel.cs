/*
 * Ties the templates base view model to cost-schedule decisions and passes the event broker to the
 * base. It is marked to use the Resource templates view.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostSchedule
{
    [UseView(typeof(Resource.TemplatesViewModel))]
    public class TemplatesViewModel : TemplatesBaseViewModel<CostScheduleConflictResolutionDecisions>
    {
        public TemplatesViewModel (IClientEventBroker eventBroker) : base(eventBroker)
        {
        }
    }
}
