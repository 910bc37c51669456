/*
 * Unless the opening was cancelled, asks the server in an async task to validate all of the
 * current project's linked projects.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Project;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    /// <summary>
    /// Opening a project: the server checks the project's links to other projects.
    /// </summary>
    public class ValidateLinkedProjectsStrategy : IStartRoutineStrategy
    {
        private readonly IProjectCommandService _projectCommandService;

        public ValidateLinkedProjectsStrategy(IProjectCommandService projectCommandService)
        {
            _projectCommandService = projectCommandService;
        }

        public StartRoutineStrategyStep Step => StartRoutineStrategyStep.ValidateLinkedProjects;

        public IEnumerable<IResult> Execute(IStartRoutineStrategyContext context)
        {
            if (context.CancellationTokenSource.IsCancellationRequested)
            {
                yield break;
            }

            // The request is built empty and the command's response is not read; the step yields
            // only this task, so it never stops or cancels the opening itself.
            yield return AsyncTask.For(() => _projectCommandService.ValidateAllLinkedProjects(new ValidateAllLinkedProjectsRequest()), false);
        }
    }
}
