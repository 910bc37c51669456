/*
 * Raises a Success alert naming the current project, adding a read-only note when the provider
 * reports that the project was opened read-only.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    /// <summary>
    /// Opening a project: an alert tells the user which project is now open (read-only when it
    /// was opened so).
    /// </summary>
    public class ProjectOpenedAlertStrategy : IStartRoutineStrategy
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;

        public ProjectOpenedAlertStrategy(IClientEventBroker clientEventBroker, ICurrentProjectInformationProvider currentProjectInformationProvider)
        {
            _clientEventBroker = clientEventBroker;
            _currentProjectInformationProvider = currentProjectInformationProvider;
        }

        public StartRoutineStrategyStep Step => StartRoutineStrategyStep.ProjectOpenedAlert;

        public IEnumerable<IResult> Execute(IStartRoutineStrategyContext context)
        {
            // A cancelled opening raises no alert, so the user is not told that a project is open
            // when the opening stopped.
            if (context.CancellationTokenSource.IsCancellationRequested)
            {
                yield break;
            }

            // The text is built here, before the yield, so the name and read-only flag are those
            // read when the step runs, not when the alert is published. Example: a project named
            // Bridge opened read-only gives "Bridge is open (read-only)."; opened normally, it
            // gives "Bridge is open."
            var message = _currentProjectInformationProvider.IsOpenedReadOnly
                ? $"{_currentProjectInformationProvider.ProjectName} is open (read-only)."
                : $"{_currentProjectInformationProvider.ProjectName} is open.";
            yield return UIThread.Execute(() => _clientEventBroker.PublishClientMessage(
                new DisplayAlertClientMessage("Project Opened", message, AlertSeverity.Success)));
        }
    }
}
