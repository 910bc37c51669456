/*
 * Builds the three named parameters for the question defines view of a cost estimate. The
 * project's Id is read from ICurrentProject at activation time, while the item Id and the parent
 * lock scope come from the context.
 */
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewActivators.QuestionDefines
{
    /// <summary>
    /// Opens the question defines of the context's cost schedule item (from its cost estimate) in
    /// the open project.
    /// </summary>
    public class ScheduleEstimateQuestionDefineViewActivator
        : ContextualViewActivator<ScheduleEstimateQuestionDefineActivationContext, ScheduleEstimateQuestionDefinesViewModel>
    {
        private readonly ICurrentProject _currentProject;

        public ScheduleEstimateQuestionDefineViewActivator(IClientEventBroker clientEventBroker, ICurrentProject currentProject)
            : base(clientEventBroker)
        {
            _currentProject = currentProject;
        }

        protected override ViewRequestParameter[] CreateParameters(ScheduleEstimateQuestionDefineActivationContext context)
        {
            // With no project open, Id is null and GetValueOrDefault sends Guid.Empty. The
            // context's ScheduleType is not passed. A context built without a parent lock scope
            // also sends Guid.Empty, its default value.
            return new[]
            {
                new ViewRequestParameter("projectId", _currentProject.Id.GetValueOrDefault()),
                new ViewRequestParameter("costScheduleItemId", context.CostScheduleItemId),
                new ViewRequestParameter("parentLockScope", context.ParentLockScope)
            };
        }
    }
}
