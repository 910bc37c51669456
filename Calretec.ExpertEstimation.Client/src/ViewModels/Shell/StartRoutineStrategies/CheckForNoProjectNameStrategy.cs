/*
 * Warns the user with a client alert when the current project's name is blank; this step never
 * stops or cancels the opening.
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
    /// Opening a project: once its information is loaded, a project without a name is pointed out
    /// to the user (it is named in its properties).
    /// </summary>
    public class CheckForNoProjectNameStrategy : IStartRoutineStrategy
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;

        public CheckForNoProjectNameStrategy(IClientEventBroker clientEventBroker, ICurrentProjectInformationProvider currentProjectInformationProvider)
        {
            _clientEventBroker = clientEventBroker;
            _currentProjectInformationProvider = currentProjectInformationProvider;
        }

        public StartRoutineStrategyStep Step => StartRoutineStrategyStep.CheckForNoProjectName;

        /// <summary>
        /// It has no cancellation check, so the warning is still raised after another step
        /// cancelled the opening, as long as this step is run.
        /// </summary>
        public IEnumerable<IResult> Execute(IStartRoutineStrategyContext context)
        {
            // Null, empty and whitespace-only names all count as missing: a name of "   " raises
            // the warning, while any visible character makes the step yield nothing.
            if (!string.IsNullOrWhiteSpace(_currentProjectInformationProvider.ProjectName))
            {
                yield break;
            }

            // The alert's title, text and Warning severity are fixed and do not name the project,
            // since there is no name to show.
            yield return UIThread.Execute(() => _clientEventBroker.PublishClientMessage(
                new DisplayAlertClientMessage("Project Name", "This project has no name. Give it a name in the project properties.", AlertSeverity.Warning)));
        }
    }
}
