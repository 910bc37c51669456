/*
 * Question-defines tab for cost-estimate conflicts, built entirely on QuestionDefinesBaseViewModel
 * with the event broker passed through. UseView makes it render with the resource-side
 * QuestionDefinesViewModel's view, so both share one layout.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate
{
    [UseView(typeof(Resource.QuestionDefinesViewModel))]
    public class QuestionDefinesViewModel : QuestionDefinesBaseViewModel<CostEstimateConflictResolutionDecisions>,
        IAmAConflictResolutionViewModel<CostEstimateConflictResolutionDecisions>
    {
        public QuestionDefinesViewModel(IClientEventBroker eventBroker) : base(eventBroker)
        {
        }
    }
}
