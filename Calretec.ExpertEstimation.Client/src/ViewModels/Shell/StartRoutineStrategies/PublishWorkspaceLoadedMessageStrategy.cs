/*
 * Publishes a ProjectWorkspaceLoadedClientMessage carrying the current project's name, through
 * UIThread.Execute.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    /// <summary>
    /// Opening a project: tells the client that the project's workspace is loaded (the ribbon and
    /// the window title follow it), with the project's name.
    /// </summary>
    public class PublishWorkspaceLoadedMessageStrategy : IStartRoutineStrategy
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;

        public PublishWorkspaceLoadedMessageStrategy(IClientEventBroker clientEventBroker, ICurrentProjectInformationProvider currentProjectInformationProvider)
        {
            _clientEventBroker = clientEventBroker;
            _currentProjectInformationProvider = currentProjectInformationProvider;
        }

        public StartRoutineStrategyStep Step => StartRoutineStrategyStep.PublishWorkspaceLoadedMessage;

        /// <summary>
        /// Unlike most steps in this folder it has no cancellation check, so the message is yielded
        /// even after the opening was cancelled.
        /// </summary>
        public IEnumerable<IResult> Execute(IStartRoutineStrategyContext context)
        {
            // ProjectName is read inside the lambda, so the message carries the name as it stands
            // when the yielded result runs, not when Execute was called; it may be null or blank,
            // the case CheckForNoProjectNameStrategy warns about.
            yield return UIThread.Execute(() =>
                _clientEventBroker.PublishClientMessage(new ProjectWorkspaceLoadedClientMessage(_currentProjectInformationProvider.ProjectName)));
        }
    }
}
