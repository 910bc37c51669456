/*
 * Ties the question defines base view model to cost-schedule decisions and passes the event broker
 * to the base. It is marked to use the Resource question defines view.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostSchedule
{
    [UseView(typeof(Resource.QuestionDefinesViewModel))]
    public class QuestionDefinesViewModel : QuestionDefinesBaseViewModel<CostScheduleConflictResolutionDecisions>
    {
        public QuestionDefinesViewModel (IClientEventBroker eventBroker)
            : base(eventBroker)
        {
        }
    }
}
