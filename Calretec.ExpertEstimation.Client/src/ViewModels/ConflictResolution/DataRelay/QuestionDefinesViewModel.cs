/*
 * Question define conflict tab for data relay decisions, taking all its behaviour from
 * QuestionDefinesBaseViewModel and implementing the data relay resolution-tab interface.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.DataRelay
{
    /// <summary>
    /// Reuses the view of the Resource namespace's QuestionDefinesViewModel.
    /// </summary>
    [UseView(typeof(Resource.QuestionDefinesViewModel))]
    public class QuestionDefinesViewModel : QuestionDefinesBaseViewModel<DataRelayConflictResolutionDecisions>, IAmAConflictResolutionViewModel<DataRelayConflictResolutionDecisions>
    {
        public QuestionDefinesViewModel(IClientEventBroker eventBroker)
            : base(eventBroker)
        {
        }
    }
}
