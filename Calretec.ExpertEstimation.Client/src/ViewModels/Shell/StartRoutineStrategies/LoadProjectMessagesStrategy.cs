/*
 * Reads the current project's message counts from the server in an async task and publishes them
 * as a ProjectMessagesChangedClientMessage, with one entry per ProjectMessageLevel listed here.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    /// <summary>
    /// Opening a project: the counts of the project's messages by level are read from the server
    /// and passed on (the status bar and the messages ribbon follow them).
    /// </summary>
    public class LoadProjectMessagesStrategy : IStartRoutineStrategy
    {
        private readonly IProjectQueryService _projectQueryService;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly ICurrentProject _currentProject;

        public LoadProjectMessagesStrategy(IProjectQueryService projectQueryService, IClientEventBroker clientEventBroker, ICurrentProject currentProject)
        {
            _projectQueryService = projectQueryService;
            _clientEventBroker = clientEventBroker;
            _currentProject = currentProject;
        }

        public StartRoutineStrategyStep Step => StartRoutineStrategyStep.LoadProjectMessages;

        public IEnumerable<IResult> Execute(IStartRoutineStrategyContext context)
        {
            // Once the opening is cancelled the step yields nothing, so no counts are read or
            // published.
            if (context.CancellationTokenSource.IsCancellationRequested)
            {
                yield break;
            }

            yield return AsyncTask.For(() =>
            {
                // Id.Value needs a current project; the cancellation check above covers the case
                // where HasCurrentProjectStrategy found none.
                var counts = _projectQueryService.GetProjectMessageCount(new GetProjectMessagesCountRequest { ProjectId = _currentProject.Id.Value }).ProjectMessagesCount;
                // Published from inside the task rather than through UIThread.Execute. The
                // dictionary always holds all four levels: DoNotRaise is fixed at 0, and each
                // other level falls back to 0 when counts is null. Example: 3 information
                // messages, no warnings and 1 error give DoNotRaise 0, Info 3, Warning 0, Error 1;
                // null counts give four zeros.
                _clientEventBroker.PublishClientMessage(new ProjectMessagesChangedClientMessage(new Dictionary<ProjectMessageLevel, int>
                {
                    { ProjectMessageLevel.DoNotRaise, 0 },
                    { ProjectMessageLevel.Info, counts?.InformationCount ?? 0 },
                    { ProjectMessageLevel.Warning, counts?.WarningCount ?? 0 },
                    { ProjectMessageLevel.Error, counts?.ErrorCount ?? 0 }
                }));
            }, false);
        }
    }
}
