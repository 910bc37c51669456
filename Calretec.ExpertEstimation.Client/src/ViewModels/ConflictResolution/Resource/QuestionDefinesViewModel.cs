using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource
{
    /// <summary>
    /// QuestionDefines tab of the resource paste popup; its view serves the other popups' QuestionDefines tabs.
    /// </summary>
    public class QuestionDefinesViewModel : QuestionDefinesBaseViewModel<ConflictResolutionDecisions>, IAmAConflictResolutionViewModel<ConflictResolutionDecisions>
    {
        public QuestionDefinesViewModel(IClientEventBroker eventBroker) : base(eventBroker)
        {
        }
    }
}
